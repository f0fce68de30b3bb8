/*
 * Follows the same pattern as the other code tables: all IneligibleCode rows ordered by Code, a
 * RefTable lookup over the CodeText columns, and a RefTable save with the shared CodeColumns list.
 * Its lookup yields BaseLookupInt rather than the BaseLookup used by the credit code lookup.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IIneligibleCode
    {
        IEnumerable<IneligibleCodeModel> GetIneligibleCodeList();
        IEnumerable<BaseLookupInt> GetIneligibleCodeLookup();
        ResponseModel Save(IneligibleCodeModel model);
    }

    public class IneligibleCode : IIneligibleCode
    {
        public IEnumerable<IneligibleCodeModel> GetIneligibleCodeList()
        {
            return DbHelper.Query<IneligibleCodeModel>("SELECT * FROM IneligibleCode ORDER BY Code");
        }

        public IEnumerable<BaseLookupInt> GetIneligibleCodeLookup()
        {
            return RefTable.Lookup<BaseLookupInt>("IneligibleCode", RefTable.CodeText);
        }

        public ResponseModel Save(IneligibleCodeModel model)
        {
            return RefTable.Save("IneligibleCode", RefTable.CodeColumns, model.Id, model);
        }
    }
}
