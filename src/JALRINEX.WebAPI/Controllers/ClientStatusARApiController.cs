/*
 * Returns the ClientStatusARModel for one client id on HTTP GET, taken directly from the injected
 * client status service's GetARClientStatus.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientStatusARApiController : ApiController
    {
        public IClientStatus ClientStatus { get; set; }
        public ClientStatusARApiController(IClientStatus clientStatus)
        {
            ClientStatus = clientStatus;
        }

        [HttpGet]
        public ClientStatusARModel GetClientAR(int clientId)
        {
            return ClientStatus.GetARClientStatus(clientId);
        }
    }
}
