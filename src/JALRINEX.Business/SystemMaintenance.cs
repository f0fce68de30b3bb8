/*
 * Reads and saves the system settings, where the row with the highest Id counts as current. Save
 * passes a comma-separated column list to RefTable.Save, and the lookup method gathers the state
 * and country lists.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ISystemMaintenance
    {
        ResultModel GetSystemMaintenance();
        SystemMaintenanceLookupModel GetSystemMaintenanceLookupList();
        ResponseModel Save(SystemMaintenanceModel model);
    }

    /// <summary>
    /// The office's system settings: the latest saved row is the current one.
    /// </summary>
    public class SystemMaintenance : ISystemMaintenance
    {
        public ResultModel GetSystemMaintenance()
        {
            // With no rows at all, the result is a failure rather than empty data.
            var current = DbHelper.Single<SystemMaintenanceModel>("SELECT * FROM SystemMaintenance ORDER BY Id DESC LIMIT 1");
            return current == null
                ? new ResultModel { Status = (int)Status.Fail, Message = "No system settings saved." }
                : new ResultModel { Status = (int)Status.Success, Message = "Success", Data = current };
        }

        public SystemMaintenanceLookupModel GetSystemMaintenanceLookupList()
        {
            return new SystemMaintenanceLookupModel
            {
                StateLookup = new State().GetStatesForLookup(),
                CountryLookup = new Country().GetCountriesForLookup()
            };
        }

        public ResponseModel Save(SystemMaintenanceModel model)
        {
            // The column list is a single comma-separated string with no spaces, and the Id is
            // passed separately from it.
            return RefTable.Save("SystemMaintenance", "CompanyName,Address,City,StateId,Zip,CountryId,Phone,Email,PrimeRate,ProcessingDate,UserId", model.Id, model);
        }
    }
}
