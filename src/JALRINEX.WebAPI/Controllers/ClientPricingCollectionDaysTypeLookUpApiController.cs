namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Client Pricing Collection Day's type controller.
    /// </summary>
    public class ClientPricingCollectionDaysTypeLookUpApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the ClientPricing.
        /// </summary>
        public IClientPricing ClientPricing { get; set; }

        /// <summary>
        /// Client Pricing constructor.
        /// </summary>
        /// <param name="clientPricing">ClientPricing model object</param>
        public ClientPricingCollectionDaysTypeLookUpApiController(IClientPricing clientPricing)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IClientPricing.
            this.ClientPricing = clientPricing;
        }

        /// <summary>
        /// Here we are returing the Collection Day's Type Lookup.
        /// </summary>
        /// <returns>return an object</returns>
        [HttpGet]
        public List<BaseLookup> LoadCollectionDaysType()
        {
            // Takes no parameters. ToList enumerates the lookup inside the action, so errors from
            // a deferred query surface here and not in the serializer.
            return ClientPricing.GetCollectionDaysType().ToList();
        }
    }
}
