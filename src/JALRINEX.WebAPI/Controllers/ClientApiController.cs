namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Client Detail controller.
    /// </summary>
    public class ClientApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the ClientDetail.
        /// </summary>
        public IClientDetail ClientDetail { get; set; }

        /// <summary>
        /// Client Detail constructor.
        /// </summary>
        /// <param name="clientDetail">IClientDetail model object</param>
        public ClientApiController(IClientDetail clientDetail)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IClientDetail.
            this.ClientDetail = clientDetail;
        }

        /// <summary>
        /// API call to GET client model based on the Id.
        /// </summary>
        /// <param name="clientId">Client Id</param>
        /// <returns>ResultModel of ClientDetailModel.</returns>
        [HttpGet]
        public ResultModel GetClientDetailById(int clientId)
        {
            // clientId binds from the query string and has no default, so a request without it
            // matches no action.
            return this.ClientDetail.GetById(clientId);
        }

        /// <summary>
        /// API call to SAVE client model.
        /// </summary>
        /// <param name="model">ClientDetailModel model.</param>
        /// <returns>ResultModel of ClientDetailModel.</returns>
        [HttpPost]
        public IHttpActionResult Post(ClientDetailModel model)
        {
            // ModelState holds the binding and data-annotation errors for the body. Save is called
            // only when there are none.
            if (ModelState.IsValid)
            {
                return (Ok(ClientDetail.Save(model)));
            }

            // Invalid input still returns HTTP 200, so callers must read Status, which carries the
            // Fail enum value as an int.
            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }

        /// <summary>
        /// API call to Update the isEmail flag in client.
        /// </summary>
        /// <param name="model">ClientIsEmailModel.</param>
        /// <returns>ResultModel of ClientIsEmailModel.</returns>
        [HttpPut]
        public IHttpActionResult UpdateIsEmail(ClientIsEmailModel model)
        {
            if (ModelState.IsValid)
            {
                // Only ClientId and IsNotEmail are read from the model.
                return (Ok(ClientDetail.UpdateIsEmail(model.ClientId, model.IsNotEmail)));
            }

            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }
    }
}
