namespace JALRINEX.WebAPI.Controllers
{
    using JALRINEX.Business;
    using JALRINEX.Models;

    using System.Web.Http;

    /// <summary>
	/// Api Controller to Manage Client SetUp
	/// </summary>
	public class GetClientIdForClientNoApiController : ApiController
    {
        /// <summary>
		/// Gets or sets the Client SetUp
		/// </summary>
		/// <value>
		/// The Client SetUp .
		/// </value>
		public IMasterClientSetup ClientSetUp { get; set; }

        /// <summary>
		/// Constructor of Api Controller
		/// </summary>
		/// <param name="clientSetUp">
		/// Type of IMasterClientSetup
		///  </param>
		public GetClientIdForClientNoApiController(IMasterClientSetup clientSetUp)
        {
            ClientSetUp = clientSetUp;
        }

        /// <summary>
		/// Get Client id by client-no
		/// </summary>
		/// <param name="ClientNo">
		/// Type of string
		/// </param>
		/// <returns>
		/// Returns the client id for the passed client-no
		///  </returns>
		[HttpGet]
        public int GetClientIdforNo(string ClientNo)
        {
            // ClientNo is passed through exactly as received. For an unknown or empty number, the
            // caller gets whatever IMasterClientSetup returns, because this action adds no check.
            return ClientSetUp.GetClientIdforNo(ClientNo);
        }
    }
}
