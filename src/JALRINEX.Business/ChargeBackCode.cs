/*
 * Charge-back code reference data: a list ordered by code, a lookup, and saving. The lookup text
 * and saved columns come from RefTable's code-table constants instead of literals.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IChargeBackCode
    {
        IEnumerable<ChargeBackCodeModel> GetChargeBackCodeList();
        IEnumerable<BaseLookup> GetChargeBackCodeListForLookup();
        ResponseModel Save(ChargeBackCodeModel model);
    }

    public class ChargeBackCode : IChargeBackCode
    {
        public IEnumerable<ChargeBackCodeModel> GetChargeBackCodeList()
        {
            return DbHelper.Query<ChargeBackCodeModel>("SELECT * FROM ChargeBackCode ORDER BY Code");
        }

        public IEnumerable<BaseLookup> GetChargeBackCodeListForLookup()
        {
            return RefTable.Lookup<BaseLookup>("ChargeBackCode", RefTable.CodeText);
        }

        public ResponseModel Save(ChargeBackCodeModel model)
        {
            return RefTable.Save("ChargeBackCode", RefTable.CodeColumns, model.Id, model);
        }
    }
}
