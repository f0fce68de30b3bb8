/*
 * Serves client status inventory rows for one client and loan type over GET, passing both ids from
 * the query string straight to the client status service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientStatusInventoryApiController : ApiController
    {
        public IClientStatus ClientStatus { get; set; }
        public ClientStatusInventoryApiController(IClientStatus clientStatus)
        {
            ClientStatus = clientStatus;
        }

        [HttpGet]
        public List<ClientStatusInventoryModel> GetClientStatusbyType(int clientId, int loanType)
        {
            return ClientStatus.GetClientStatusbyType(clientId, loanType).ToList();
        }
    }
}
