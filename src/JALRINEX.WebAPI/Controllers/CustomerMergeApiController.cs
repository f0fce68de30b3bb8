/*
 * Supports merging customers: a GET returns the CustomerMergeModel for one customer id. A POST
 * takes the edited model and, when it is valid, passes it to ICustomerMerge.MergeCustomer.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerMergeApiController : ApiController
    {
        public ICustomerMerge CustomerMerge { get; set; }

        public CustomerMergeApiController(ICustomerMerge customerMerge)
        {
            CustomerMerge = customerMerge;
        }

        [HttpGet]
        public CustomerMergeModel GetCustomerInfo(int customerId)
        {
            return CustomerMerge.GetCustomerInfo(customerId);
        }

        [HttpPost]
        public IHttpActionResult SubmitCustomerMerge(CustomerMergeModel model)
        {
            // Unlike the ResponseModel used by other controllers, an invalid model here gets the
            // plain string "Fail" with 200 OK.
            if (ModelState.IsValid)
            {
                return Ok(CustomerMerge.MergeCustomer(model));
            }
            else
                return Ok("Fail");
        }
    }
}
