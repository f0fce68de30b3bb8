#region 

using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Searches master customers, creates new ones and deletes queued orders.
    /// </summary>
    public class CustomerQueueSearchListApiController : ApiController
    {
        #region Properies

        public ICustomerQueue CustomerQueue { get; set; }

        #endregion

        #region Constructor
        public CustomerQueueSearchListApiController(ICustomerQueue customerQueue)
        {
            CustomerQueue = customerQueue;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Used to get the Master Customer List based on the Customer Name, Phone Number, City/State/ZipCode.
        /// </summary>
        /// <param name="name">String: This is the value of Name, which is used to extract list.</param>
        /// <param name="phone">String: This is the value of Phone Number, which is used to extract list.</param>
        /// <param name="cityStateZip">String: This is the value of City,State or Zip, which is used to extract list.</param>
        /// <returns>Returns List of customer received for given detail.</returns>
        [HttpGet]
        public IEnumerable<CustomerQueueModel> GetMasterCustomerList(string name, string phone, string cityStateZip)
        {
            // All three filters come from the query string as plain strings and are forwarded
            // unchanged.
            return CustomerQueue.GetMasterCustomerList(name, phone, cityStateZip);
        }

        /// <summary>
        /// Used to Save New Customer in database
        /// </summary>
        /// <param name="model">CustomerQueueModel: This contains all the value of customer(Customer name, Customer Address etc).</param>
        /// <returns>Returns the Ok status with Success message.</returns>
        [HttpPost]
        public IHttpActionResult CreateCustomer(CustomerQueueModel model)
        {
            // ModelState is not checked here. The model goes directly to CreateCustomer.
            return Ok(CustomerQueue.CreateCustomer(model));
        }

        /// <summary>
        /// Delete the multiple orders.
        /// </summary>
        /// <param name="OrderIds">CustomerQueueDeleteModel: This is the list of orders which need to delete.</param>
        /// <returns>Returns the Ok status with sucess message.</returns>
        [HttpPut]
        public IHttpActionResult deleteOrderList(CustomerQueueDeleteModel OrderIds)
        {
            // This action is bound to PUT so the list of order ids can travel in the request body.
            // The lowercase method name is used as it stands.
            return Ok(CustomerQueue.deleteOrderList(OrderIds));
        }

        #endregion
    }
}
