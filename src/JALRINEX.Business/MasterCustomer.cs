using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IMasterCustomer
    {
        MasterCustomerEditModel GetMasterCustomerById(int CustomerId);
    }

    /// <summary>
    /// A master customer loaded for the edit screen, with its type lookup and DBA names.
    /// </summary>
    public class MasterCustomer : IMasterCustomer
    {
        public MasterCustomerEditModel GetMasterCustomerById(int CustomerId)
        {
            var model = DbHelper.Single<MasterCustomerEditModel>("SELECT c.*, t.Name AS CustomerType FROM Customer c LEFT JOIN CustomerType t ON t.Id = c.CustomerTypeId WHERE c.Id = @CustomerId", new { CustomerId });
            if (model != null)
            {
                model.CustomerTypeLookup = DbHelper.Query<BaseLookupInt>("SELECT Id AS value, Name AS text FROM CustomerType ORDER BY Name");
                model.DBANames = DbHelper.Query<MasterCustomerNameAddressModel>("SELECT * FROM CustomerNameAddress WHERE CustomerId = @CustomerId AND IsDBA ORDER BY Name", new { CustomerId });
            }
            return model;
        }
    }
}
