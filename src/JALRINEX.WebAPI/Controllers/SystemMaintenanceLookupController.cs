/*
 * Answers an HTTP GET with the system maintenance lookup model from the injected
 * ISystemMaintenance. The service's result is returned as is, with no validation or conversion in
 * between.
 */
using JALRINEX.Business;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class SystemMaintenanceLookupController : ApiController
    {
        public ISystemMaintenance SystemMaintenance { get; set; }

        public SystemMaintenanceLookupController(ISystemMaintenance systemMaintenance)
        {
            SystemMaintenance = systemMaintenance;
        }

        [HttpGet]
        public Models.SystemMaintenanceLookupModel LoadsystemMaintenance()
        {
            return SystemMaintenance.GetSystemMaintenanceLookupList();
        }
    }
}
