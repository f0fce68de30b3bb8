/*
 * Offers the credit code table three ways: the full rows ordered by Code, a lookup that RefTable
 * builds from the CodeText column set, and a save that hands RefTable the table name, the shared
 * CodeColumns list, the model's Id and the model itself.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ICreditCode
    {
        IEnumerable<CreditCodeModel> GetCreditCodeList();
        IEnumerable<BaseLookup> GetCreditCodeListForLookup();
        ResponseModel Save(CreditCodeModel model);
    }

    public class CreditCode : ICreditCode
    {
        public IEnumerable<CreditCodeModel> GetCreditCodeList()
        {
            return DbHelper.Query<CreditCodeModel>("SELECT * FROM CreditCode ORDER BY Code");
        }

        public IEnumerable<BaseLookup> GetCreditCodeListForLookup()
        {
            return RefTable.Lookup<BaseLookup>("CreditCode", RefTable.CodeText);
        }

        public ResponseModel Save(CreditCodeModel model)
        {
            return RefTable.Save("CreditCode", RefTable.CodeColumns, model.Id, model);
        }
    }
}
