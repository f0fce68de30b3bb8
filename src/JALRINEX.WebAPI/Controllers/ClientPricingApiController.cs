namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Client Pricing controller.
    /// </summary>
    public class ClientPricingApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the ClientPricing.
        /// </summary>
        public IClientPricing ClientPricing { get; set; }

        /// <summary>
        /// Client Pricing constructor.
        /// </summary>
        /// <param name="clientPricing">ClientPricing model object</param>
        public ClientPricingApiController(IClientPricing clientPricing)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IClientPricing.
            this.ClientPricing = clientPricing;
        }

        /// <summary>
        /// API Call to GET Client Pricing model based on the Id.
        /// </summary>
        /// <param name="clientId">Client Id to get the client pricing</param>
        /// <returns>ResultModel of ClientPricingModel.</returns>
        [HttpGet]
        public ResultModel GetClientContactList(int clientId)
        {
            // clientId binds from the query string, and a request without it matches no action.
            return this.ClientPricing.GetClientPricingByClientId(clientId);
        }

        /// <summary>
        /// API call to SAVE Client Pricing Model.
        /// </summary>
        /// <param name="model">clientPricingModel model.</param>
        /// <returns>ResultModel of ClientPricingModel.</returns>
        [HttpPost]
        public IHttpActionResult SaveClientPricing(ClientPricingModel model)
        {
            // Save runs only when body binding and data-annotation validation both succeeded.
            if (ModelState.IsValid)
            {
                return (Ok(ClientPricing.Save(model)));
            }

            // A failure is reported in the body with HTTP 200, with Status set to the Fail value
            // as an int.
            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }
    }
}
