/*
 * Serves sub-loan lookups for a client through the injected IClientMaintenance service. One call
 * takes an isMasterLoan flag and returns a ClientMaintenanceClientLookupModel, and the other
 * returns every sub-loan for the client as BaseLookup entries.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientMaintenanceSubloanLookupController : ApiController
    {
        public IClientMaintenance ClientMaintenance { get; set; }

        public ClientMaintenanceSubloanLookupController(IClientMaintenance clientMaintenance)
        {
            ClientMaintenance = clientMaintenance;
        }

        [HttpGet]
        public ClientMaintenanceClientLookupModel GetSubLoanClient(int clientId, bool isMasterLoan)
        {
            return ClientMaintenance.GetSubLoanforClient(clientId, isMasterLoan);
        }

        [HttpGet]
        public IEnumerable<BaseLookup> GetAllSubLoanforClient(int clientId)
        {
            return ClientMaintenance.GetAllSubLoanforClient(clientId);
        }
    }
}
