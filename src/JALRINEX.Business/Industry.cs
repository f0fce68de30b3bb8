/*
 * Industry rows are listed in full sorted by Name and offered as a lookup on the Name column. They
 * are saved through RefTable with the Code, Name and IsActive columns and the model's Id.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IIndustry
    {
        IEnumerable<IndustryModel> GetIndustryList();
        IEnumerable<BaseLookup> GetIndustryListForLookup();
        ResponseModel Save(IndustryModel model);
    }

    public class Industry : IIndustry
    {
        public IEnumerable<IndustryModel> GetIndustryList()
        {
            return DbHelper.Query<IndustryModel>("SELECT * FROM Industry ORDER BY Name");
        }

        public IEnumerable<BaseLookup> GetIndustryListForLookup()
        {
            return RefTable.Lookup<BaseLookup>("Industry", "Name");
        }

        public ResponseModel Save(IndustryModel model)
        {
            return RefTable.Save("Industry", "Code,Name,IsActive", model.Id, model);
        }
    }
}
