#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Client name lookups for auto-suggest. Every action has its own explicit route, so renaming a
    /// method does not change its URL.
    /// </summary>
    public class ClientNameLookupController : ApiController
    {
        #region Properties

        public IClientDetail ClientDetail { get; set; }

        #endregion

        #region Constructor
        public ClientNameLookupController(IClientDetail clientdetail)
        {
            ClientDetail = clientdetail;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Get all the Client List for auto suggest feature (Client List)
        /// </summary>
        /// <returns>List of client list</returns>
        [Route("api/ClientNameLookup/GetClientforLookup")]
        [HttpGet]
        public IEnumerable<BaseLookup> GetClientforLookup()
        {
            return ClientDetail.GetClientforLookup();
        }

        /// <summary>
        /// Used to get the Lookup for the Client in New Walk In Client detail screen.
        /// </summary>
        /// <returns>IEnumerable<BaseLookup>: This is a list of client for which there is no payment i.e. Refundable deposit, Refundable trust, Refundable interest.
        /// It return lookup for the same.</returns>
        [HttpGet]
        [Route("api/ClientNameLookup/GetReceivableTypeClientLookUp")]
        public IEnumerable<BaseLookup> GetReceivableTypeClientLookUp()
        {
            return ClientDetail.GetReceivableTypeClientLookUp();
        }
        /// <summary>
        /// Get all the Participant Client List for auto suggest feature (Client List)
        /// </summary>
        /// <param name="participantId">Participant Id of a client</param>
        /// <returns>List of paticipant client list</returns>
        [Route("api/ClientNameLookup/GetParticipantClientsforLookup")]
        [HttpGet]
        public IEnumerable<BaseLookup> GetParticipantClientsforLookup(int participantId)
        {
            // The route template has no placeholder for participantId, so it must come from the
            // query string.
            return ClientDetail.GetParticipantClientsforLookup(participantId);
        }
        #endregion


    }
}
