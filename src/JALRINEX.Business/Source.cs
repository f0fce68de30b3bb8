/*
 * Lists, looks up and saves Source reference rows, ordered and labelled by Name, with the lookup
 * and save going through RefTable.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ISource
    {
        IEnumerable<SourceModel> GetSourceList();
        IEnumerable<BaseLookup> GetSourceListForLookup();
        ResponseModel Save(SourceModel model);
    }

    public class Source : ISource
    {
        public IEnumerable<SourceModel> GetSourceList()
        {
            return DbHelper.Query<SourceModel>("SELECT * FROM Source ORDER BY Name");
        }

        public IEnumerable<BaseLookup> GetSourceListForLookup()
        {
            return RefTable.Lookup<BaseLookup>("Source", "Name");
        }

        public ResponseModel Save(SourceModel model)
        {
            // Unlike the carrier table, this column list has no Code: a source is saved with Name
            // and IsActive only.
            return RefTable.Save("Source", "Name,IsActive", model.Id, model);
        }
    }
}
