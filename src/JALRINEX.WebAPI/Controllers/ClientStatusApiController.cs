namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Client Status Api controller.
    /// </summary>
    public class ClientStatusApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the ClientDetail.
        /// </summary>
        public IClientDetail ClientDetail { get; set; }

        /// <summary>
        /// Client Detail constructor.
        /// </summary>
        /// <param name="clientDetail">IClientDetail model object</param>
        public ClientStatusApiController(IClientDetail clientDetail)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IClientDetail.
            this.ClientDetail = clientDetail;
        }

        /// <summary>
        /// API call to get details of client status by client id.
        /// </summary>
        /// <param name="clientId">client id</param>
        /// <returns>string object</returns>
        [HttpGet]
        public string GetClientStatusById(int clientId)
        {
            // clientId binds from the query string. The string is sent as a JSON string, and a
            // null result is sent as JSON null with HTTP 200.
            return ClientDetail.GetStatusByClientId(clientId);
        }
    }
}
