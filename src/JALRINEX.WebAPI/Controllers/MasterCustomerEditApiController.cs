#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Loads a single master customer for the edit screen.
    /// </summary>
    public class MasterCustomerEditApiController : ApiController
    {
        #region Properies

        public IMasterCustomer MasterCustomer { get; set; }

        #endregion

        #region Constructor
        public MasterCustomerEditApiController(IMasterCustomer mstcust)
        {
            MasterCustomer = mstcust;
        }
        #endregion

        #region Method

        /// <summary>
        /// Get details of a selected customer to load on the edit screen
        /// </summary>
        /// <param name="CustomerId">Selected customer Id</param>
        /// <returns>Master customer edit model</returns>
        [HttpGet]
        public MasterCustomerEditModel GetMasterCustomerForEdit(int CustomerId)
        {
            // CustomerId is passed straight to GetMasterCustomerById, and its result is returned
            // as it is.
            return MasterCustomer.GetMasterCustomerById(CustomerId);
        }
        #endregion



    }
}
