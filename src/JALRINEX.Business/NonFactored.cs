/*
 * Reads and saves rows of the NonFactored reference table, handing the lookup list and the save to
 * the shared RefTable helpers.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface INonFactored
    {
        IEnumerable<NonFactoredModel> GetNonFactoredList();
        IEnumerable<BaseLookup> GetNonFactoredListForLookup();
        ResponseModel Save(NonFactoredModel model);
    }

    public class NonFactored : INonFactored
    {
        public IEnumerable<NonFactoredModel> GetNonFactoredList()
        {
            return DbHelper.Query<NonFactoredModel>("SELECT * FROM NonFactored ORDER BY Code");
        }

        public IEnumerable<BaseLookup> GetNonFactoredListForLookup()
        {
            // The lookup text falls back to Code when Description is null, so a row without a
            // Description still shows its Code.
            return RefTable.Lookup<BaseLookup>("NonFactored", "COALESCE(Description, Code)");
        }

        public ResponseModel Save(NonFactoredModel model)
        {
            return RefTable.Save("NonFactored", RefTable.CodeColumns, model.Id, model);
        }
    }
}
