/*
 * Hands back the client cash lookup model from IClientCash on a GET that takes no parameters, with
 * no processing in the controller.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientCashLookupController : ApiController
    {
        public IClientCash ClientCash { get; set; }

        public ClientCashLookupController(IClientCash clientCash)
        {
            ClientCash = clientCash;
        }
        [HttpGet]
        public ClientCashLookupModel GetClientCashLookup()
        {
            return ClientCash.GetClientCashLookup();
        }
    }
}
