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
            var model = DbHelper.Single<MasterCustomerEditModel>(CustomerDetail.Detail + "WHERE c.Id = @CustomerId", new { CustomerId });
            if (model != null)
            {
                model.CustomerTypeLookup = new CustomerDetail().GetCustomerType();
                model.DBANames = new MasterCustomerList().GetDBACustomerList(CustomerId);
            }
            return model;
        }
    }
}
