/*
 * Returns the ineligible detail model for a client id, taken from the query string, by delegating
 * to IClientStatus.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Linq.Expressions;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class DetailIneligibleApiController : ApiController
    {
        public IClientStatus ClientStatus { get; set; }
        public DetailIneligibleApiController(IClientStatus clientStatus)
        {
            ClientStatus = clientStatus;
        }

        [HttpGet]
        public DetailIneligibleModel GetDetailIneligible(int clientId)
        {
            return ClientStatus.GetDetailIneligible(clientId);
        }
    }
}
