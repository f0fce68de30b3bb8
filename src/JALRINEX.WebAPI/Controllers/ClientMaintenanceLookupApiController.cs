/*
 * Returns the client maintenance lookup data for a given user, delegating to the injected
 * IClientMaintenance service's GetLookup.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientMaintenanceLookupController : ApiController
    {
        public IClientMaintenance ClientMaintenance { get; set; }

        public ClientMaintenanceLookupController(IClientMaintenance clientMaintenance)
        {
            ClientMaintenance = clientMaintenance;
        }

        [HttpGet]
        public ClientMaintenanceLookupModel GetClientMaintenanceLookup(int userId)
        {
            return ClientMaintenance.GetLookup(userId);
        }
    }
}
