/*
 * Account executive reference data: a full list ordered by name, a name lookup, and saving.
 * Reading goes through DbHelper and RefTable, and saving through RefTable, with the table name and
 * column list passed as text.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IAccountExecutive
    {
        IEnumerable<AccountExecutiveModel> GetAccountExecutiveList();
        IEnumerable<BaseLookup> GetAccountExecutiveforLookup();
        ResponseModel Save(AccountExecutiveModel model);
    }

    public class AccountExecutive : IAccountExecutive
    {
        public IEnumerable<AccountExecutiveModel> GetAccountExecutiveList()
        {
            return DbHelper.Query<AccountExecutiveModel>("SELECT * FROM AccountExecutive ORDER BY Name");
        }

        public IEnumerable<BaseLookup> GetAccountExecutiveforLookup()
        {
            return RefTable.Lookup<BaseLookup>("AccountExecutive", "Name");
        }

        public ResponseModel Save(AccountExecutiveModel model)
        {
            // Only these four columns are named for saving; model.Id is passed separately from the
            // column list.
            return RefTable.Save("AccountExecutive", "Name,Email,Phone,IsActive", model.Id, model);
        }
    }
}
