/*
 * Returns the combined client status model for one client id, read from the query string, by
 * delegating to IClientStatus.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Linq.Expressions;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientStatusCombinedApiController : ApiController
    {
        public IClientStatus ClientStatus { get; set; }
        public ClientStatusCombinedApiController(IClientStatus clientStatus)
        {
            ClientStatus = clientStatus;
        }

        [HttpGet]
        public ClientStatusCombinedModel GetCompainedClientStatus(int clientId)
        {
            return ClientStatus.GetCompainedClientStatus(clientId);
        }
    }
}
