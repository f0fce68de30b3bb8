/*
 * Exposes the sub-loan list from the injected IClientList service as one GET action that returns
 * the service result unchanged.
 */
#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
   public class ClientSubLoanListApiController : ApiController
    {
        #region Properies

        public IClientList ClientList { get; set; }

        #endregion

        #region Constructor
        public ClientSubLoanListApiController(IClientList clientList)
        {
            ClientList = clientList;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Get all the Sub loan list for reference
        /// </summary>
        /// <returns>Sub Loan List</returns>
        [HttpGet]
        public IEnumerable<ClientListModel> GetSubloanList()
        {
            // The sequence is passed through without ToList, so it is returned in whatever form
            // the service builds it.
            return ClientList.GetSubLoanList();
        }

        #endregion
    }
}
