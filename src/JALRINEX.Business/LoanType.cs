/*
 * Loan types are listed in full by Code, saved through RefTable with the shared code columns, and
 * offered as a lookup.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ILoanType
    {
        IEnumerable<LoanTypeModel> GetLoanTypeList();
        IEnumerable<BaseLookup> GetLoanTypeListForLookup(int selectedId);
        ResponseModel Save(LoanTypeModel model);
    }

    public class LoanType : ILoanType
    {
        public IEnumerable<LoanTypeModel> GetLoanTypeList()
        {
            return DbHelper.Query<LoanTypeModel>("SELECT * FROM LoanType ORDER BY Code");
        }

        public IEnumerable<BaseLookup> GetLoanTypeListForLookup(int selectedId)
        {
            // The lookup holds only active loan types plus the one whose Id is selectedId, so a
            // record already pointing at a deactivated type still finds it in the list. An id that
            // matches no row gives active types only.
            return RefTable.Lookup<BaseLookup>("LoanType", RefTable.CodeText, "IsActive OR Id = @selectedId", new { selectedId });
        }

        public ResponseModel Save(LoanTypeModel model)
        {
            return RefTable.Save("LoanType", RefTable.CodeColumns, model.Id, model);
        }
    }
}
