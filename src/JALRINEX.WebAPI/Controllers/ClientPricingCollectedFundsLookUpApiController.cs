namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The collected fund controller.
    /// </summary>
    public class ClientPricingCollectedFundsLookUpApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the ClientPricing.
        /// </summary>
        public IClientPricing ClientPricing { get; set; }

        /// <summary>
        /// Client Pricing constructor.
        /// </summary>
        /// <param name="clientPricing">ClientPricing model object</param>
        public ClientPricingCollectedFundsLookUpApiController(IClientPricing clientPricing)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IClientPricing.
            this.ClientPricing = clientPricing;
        }

        /// <summary>
        /// Here we are returing the Collected Fund Rate Type Lookup.
        /// </summary>
        /// <returns>return an object</returns>
        [HttpGet]
        public List<BaseLookup> LoadCollectedFundsRateType()
        {
            // Takes no parameters. ToList enumerates the lookup here, so a deferred query fails
            // inside the action rather than while the response is serialized.
            return ClientPricing.GetCollectedFundsRateType().ToList();
        }
    }
}
