/*
 * Returns the name for one client id as a plain string by passing it straight to
 * IClientDetail.GetClientName. Web API binds the simple clientId parameter from the URI.
 */
using JALRINEX.Business;
using JALRINEX.Repository;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Cors;
using JALRINEX.Common;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientNameApiController : ApiController
    {
        public IClientDetail ClientDetail { get; set; }
        public ClientNameApiController(IClientDetail clientDetail)
        {
            ClientDetail = clientDetail;
        }
        [HttpGet]
        public string GetClientName(int clientId)
        {
            return ClientDetail.GetClientName(clientId);
        }
    }
}
