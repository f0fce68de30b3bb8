namespace JALRINEX.WebAPI.Controllers
{
    #region

    using JALRINEX.Business;
    using JALRINEX.Models;
    using System.Collections.Generic;
    using System.Web.Http;

    #endregion

    /// <summary>
    /// Returns the client list for the given account executive, loan type and client type filters.
    /// </summary>
    public class ClientFilteredListApiController : ApiController
    {
        #region Properies

        public IClientList ClientList { get; set; }

        #endregion

        #region Constructor
        public ClientFilteredListApiController(IClientList clientList)
        {
            ClientList = clientList;
        }
        #endregion

        #region Methods

        /// <summary>
        ///Filter by Account Executive, Loan Type, Client Type - Get Client List to load on the Client list grid
        /// </summary>
        /// <param name="accountExecutive">Account Executive id</param>
        /// <param name="loanType">Selected Loan Type</param>
        /// <param name="clientType">Selected Client Type</param>
        /// <returns>Client List for the Given Filter</returns>
        [HttpGet]
        public IEnumerable<ClientListModel> GetClientFilteredList(int accountExecutive, int loanType, int clientType)
        {
            return ClientList.GetClientFilteredList(accountExecutive, loanType, clientType);
        }
        #endregion
    }
}
