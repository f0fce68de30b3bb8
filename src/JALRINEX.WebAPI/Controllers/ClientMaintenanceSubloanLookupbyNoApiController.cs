/*
 * Looks up a client's sub-loans by the client number string rather than the numeric id, delegating
 * to the injected IClientMaintenance service and returning its model unchanged.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientMaintenanceSubloanLookupbyNoController : ApiController
    {
        public IClientMaintenance ClientMaintenance { get; set; }

        public ClientMaintenanceSubloanLookupbyNoController(IClientMaintenance clientMaintenance)
        {
            ClientMaintenance = clientMaintenance;
        }

        [HttpGet]
        public ClientMaintenanceClientLookupModel GetSubLoanforClientbyNo(string clientNo)
        {
            return ClientMaintenance.GetSubLoanbyClientNo(clientNo);
        }
    }
}
