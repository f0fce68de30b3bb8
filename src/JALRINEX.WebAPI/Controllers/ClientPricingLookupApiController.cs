/*
 * Returns the pricing lookup lists through the injected IClientPricing service; the GET takes no
 * arguments and returns the service's PricingLookupModel unchanged.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientPricingLookupController : ApiController
    {
        public IClientPricing ClientPricing { get; set; }

        public ClientPricingLookupController(IClientPricing clientPricing)
        {
            ClientPricing = clientPricing;
        }

        [HttpGet]
        public PricingLookupModel LoadPricingLookupList()
        {
            return ClientPricing.GetPricingLookupList();
        }
    }
}
