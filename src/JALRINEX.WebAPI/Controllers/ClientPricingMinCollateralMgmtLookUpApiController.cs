namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Client Pricing Min Collateral Management controller.
    /// </summary>
    public class ClientPricingMinCollateralMgmtLookUpApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the ClientPricing.
        /// </summary>
        public IClientPricing ClientPricing { get; set; }

        /// <summary>
        /// Client Pricing constructor.
        /// </summary>
        /// <param name="clientPricing">ClientPricing model object</param>
        public ClientPricingMinCollateralMgmtLookUpApiController(IClientPricing clientPricing)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IClientPricing.
            this.ClientPricing = clientPricing;
        }

        /// <summary>
        /// Here we are returning the Min Collateral Mangement Fee type Lookup.
        /// </summary>
        /// <returns>return an object</returns>
        [HttpGet]
        public List<BaseLookup> LoadMinCollateralMngmtFeeType()
        {
            // Takes no parameters. ToList enumerates the lookup here, so a deferred query fails
            // inside the action rather than while the response is serialized.
            return ClientPricing.GetMinCollateralMngmtFeeType().ToList();
        }
    }
}
