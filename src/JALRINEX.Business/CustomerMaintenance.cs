/*
 * Customer maintenance types are offered as a lookup on the Name column of
 * CustomerMaintenanceType. A record is saved into CustomerMaintenance through RefTable with only
 * its TypeId, Description and IsActive columns.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ICustomerMaintenance
    {
        IEnumerable<BaseLookup> GetTypeLookup();
        ResponseModel Save(CustomerMaintenanceModel model);
    }

    public class CustomerMaintenance : ICustomerMaintenance
    {
        public IEnumerable<BaseLookup> GetTypeLookup()
        {
            return RefTable.Lookup<BaseLookup>("CustomerMaintenanceType", "Name");
        }

        public ResponseModel Save(CustomerMaintenanceModel model)
        {
            return RefTable.Save("CustomerMaintenance", "TypeId,Description,IsActive", model.Id, model);
        }
    }
}
