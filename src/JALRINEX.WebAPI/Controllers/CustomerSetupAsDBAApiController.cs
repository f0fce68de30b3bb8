#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Uses two services: saving the DBA setup goes through ICustomerQueue, and reading DBA
    /// customers goes through IMasterCustomerList.
    /// </summary>
    public class CustomerSetupAsDBAApiController : ApiController
    {
        #region Properies

        public ICustomerQueue CustomerQueue { get; set; }
        public IMasterCustomerList MasterCustomerList { get; set; }

        #endregion

        #region Constructor

        public CustomerSetupAsDBAApiController(ICustomerQueue customerQueue, IMasterCustomerList masterCustomerList)
        {
            CustomerQueue = customerQueue;
            MasterCustomerList = masterCustomerList;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Saves the Customer Setup as DBA details.
        /// </summary>
        /// <param name="model">CustomerQueueModel: This contains all the detail related to Customer setup as DBA.</param>
        /// <returns>Returns the Ok status with success message.</returns>        
        [HttpPost]
        public IHttpActionResult CustomerSetupAsDBA(CustomerQueueModel model)
        {
            // ModelState is not checked before the model is passed to CustomerSetupAsDBA.
            return Ok(CustomerQueue.CustomerSetupAsDBA(model));
        }

        /// <summary>
        /// Used to Get the Customer Setup As DBA Details.
        /// </summary>
        /// <param name="customerId">int: This is the value of Customer Id for which details will extract.</param>
        /// <returns>Returns the list of Customer received based on Customer id.</returns>
        [HttpGet]
        public List<MasterCustomerNameAddressModel> GetDBACustomerList(int customerId)
        {
            // customerId selects whose DBA names and addresses are listed. ToList materialises the
            // results before serialisation.
            return MasterCustomerList.GetDBACustomerList(customerId).ToList();
        }

        #endregion
    }
}
