/*
 * Lists, looks up and saves UnderWriter reference rows, ordered and labelled by Name, with the
 * lookup and save going through RefTable.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IUnderWriter
    {
        IEnumerable<UnderWriterModel> GetUnderWriterList();
        IEnumerable<BaseLookup> GetUnderWriterLookup();
        ResponseModel Save(UnderWriterModel model);
    }

    public class UnderWriter : IUnderWriter
    {
        public IEnumerable<UnderWriterModel> GetUnderWriterList()
        {
            return DbHelper.Query<UnderWriterModel>("SELECT * FROM UnderWriter ORDER BY Name");
        }

        public IEnumerable<BaseLookup> GetUnderWriterLookup()
        {
            return RefTable.Lookup<BaseLookup>("UnderWriter", "Name");
        }

        public ResponseModel Save(UnderWriterModel model)
        {
            // Email and Phone are saved along with Name and IsActive.
            return RefTable.Save("UnderWriter", "Name,Email,Phone,IsActive", model.Id, model);
        }
    }
}
