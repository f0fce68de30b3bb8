/*
 * Returns, as a decimal, the amount that IClientFunding reports as available for one client's
 * subloan setup. Both ids come from the URI of the GET request and are passed on unchanged.
 */
using JALRINEX.Business;
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientSubloanAvailableApiController : ApiController
    {
        public IClientFunding ClientFunding { get; set; }
        public ClientSubloanAvailableApiController(IClientFunding clientFunding)
        {
            ClientFunding = clientFunding;
        }
        [HttpGet]
        public decimal GetAvailableAmount(int clientId, int subloanSetupId)
        {
            return ClientFunding.GetAvailableAmount(clientId, subloanSetupId);
        }
    }
}
