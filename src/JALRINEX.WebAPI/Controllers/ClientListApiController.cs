#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Feeds the client list grid with its default filters. It shares IClientList with the filtered
    /// and sub-loan controllers.
    /// </summary>
    public class ClientListApiController : ApiController
    {
        #region Properties

        public IClientList ClientList { get; set; }

        #endregion

        #region Constructor
        public ClientListApiController(IClientList clientList)
        {
            ClientList = clientList;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Load the client list with default filters apply
        /// </summary>
        /// <param name="accountExecutive">Account Executive Id</param>
        /// <param name="lType">Selected Loan Type</param>
        /// <param name="cType">Selected Client Type</param>
        /// <returns>Get default Client List</returns>
        [HttpGet]
        public ResultModel GetClientList(int accountExecutive, int lType, int cType)
        {
            // The query keys must be lType and cType to bind here, not loanType and clientType as
            // in the filtered endpoint.
            return ClientList.GetClientList(accountExecutive,lType, cType);
        }

        /// <summary>
        /// Load the Client Type list for the Client list filter
        /// </summary>
        /// <returns>Client Type list</returns>
        [HttpPut]
        public List<BaseLookup> LoadClientType()
        {
            // This action only reads data but is bound to PUT, so callers must send PUT to get the
            // client types.
            return ClientList.GetClientType().ToList();
        }
        #endregion
    }
}
