/*
 * Returns the contingent funding entry identified by both a maintenance id and a contingent id,
 * read from the query string, via IClientMaintenance.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Net.Http;
using System.Linq.Expressions;
using System.Web.Http;
namespace JALRINEX.WebAPI.Controllers
{
    public class ClientMaintenanceContingentApiController : ApiController
    {
        public IClientMaintenance ClientMaintenance { get; set; }
        public ClientMaintenanceContingentApiController(IClientMaintenance clientMaintenance)
        {
            ClientMaintenance = clientMaintenance;
        }

        [HttpGet]
        public ResultModel GetContingentFundingbyId(int maintenanceId, int contingentId)
        {
            return ClientMaintenance.GetContingentFundingbyId(maintenanceId, contingentId);
        }
    }
}
