namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Client Pricing controller.
    /// </summary>
    public class ClientPricingInterestCalcLookUpApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the ClientPricing.
        /// </summary>
        public IClientPricing ClientPricing { get; set; }

        /// <summary>
        /// Client Pricing constructor.
        /// </summary>
        /// <param name="clientPricing">ClientPricing model object</param>
        public ClientPricingInterestCalcLookUpApiController(IClientPricing clientPricing)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IClientPricing.
            this.ClientPricing = clientPricing;
        }

        /// <summary>
        /// Here we are returning the Weight Cal Interest Day's Lookup.
        /// </summary>
        /// <returns>return an object</returns>
        [HttpGet]
        public List<BaseLookup> LoadInterestCalcDays()
        {
            // Takes no parameters. ToList enumerates here, so a deferred query runs inside the
            // action, not while the response is written.
            return ClientPricing.GetInterestCalcDays().ToList();
        }
    }
}
