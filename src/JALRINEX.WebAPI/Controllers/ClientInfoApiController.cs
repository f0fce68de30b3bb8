#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Read-only endpoint that returns the details of a single client.
    /// </summary>
    public class ClientInfoApiController : ApiController
    {
        #region Properties

        public IClientDetail ClientDetail { get; set; }

        #endregion

        #region Constructor
        public ClientInfoApiController(IClientDetail clientDetail)
        {
            ClientDetail = clientDetail;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Used to get the information of a particular client.
        /// </summary>
        /// <param name="clientId">int: This is the value of Client Id, which is used to get client detail.</param>
        /// <returns>Returns the model containing the client detail or object of type ClientInformationModel.</returns>
        [HttpGet]
        public ClientInformationModel GetClientInfoById(int clientId)
        {
            // The result is passed through unchanged. Whatever GetClientInfoById returns for an
            // unknown id is serialised as it is.
            return ClientDetail.GetClientInfoById(clientId);
        }
        #endregion
    }
}
