/*
 * Drives the customer queue through the injected ICustomerQueue service: a GET lists queued
 * customers, a POST runs a search using the posted model as criteria, and a PUT assigns a customer
 * number.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerQueueApiController : ApiController
    {
        public ICustomerQueue CustomerQueue { get; set; }

        public CustomerQueueApiController(ICustomerQueue customerQueue)
        {
            CustomerQueue = customerQueue;
        }

        [HttpGet]
        public IEnumerable<CustomerQueueModel> GetCustomerList()
        {
            return CustomerQueue.GetCustomerList();
        }

        [HttpPost]
        public IEnumerable<CustomerQueueModel> GetCustomerSearchList(CustomerQueueModel model)
        {
            return CustomerQueue.GetCustomerSearchResult(model);
        }

        [HttpPut]
        public IHttpActionResult AssignCustomerNo(CustomerQueueModel model)
        {
            // The model is passed on without a ModelState check, and the service result is wrapped
            // in HTTP 200.
            return Ok(CustomerQueue.AssignCustomerNo(model));
        }
    }

}
