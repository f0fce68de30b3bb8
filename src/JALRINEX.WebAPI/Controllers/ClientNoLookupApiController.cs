/*
 * Resolves a client id to its client number string through the injected IMasterClientSetup
 * service, without transforming the result.
 */
using JALRINEX.Business;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientNoLookupController : ApiController
    {

        public IMasterClientSetup ClientSetUp { get; set; }

        public ClientNoLookupController(IMasterClientSetup clientSetUp)
        {
            this.ClientSetUp = clientSetUp;
        }

        [HttpGet]
        public string GetClientNoforId(int ClientId)
        {
            return ClientSetUp.GetClientNoforId(ClientId);
        }
    }
}
