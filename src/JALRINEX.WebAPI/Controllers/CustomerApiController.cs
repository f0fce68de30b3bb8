/*
 * Returns one customer's details through the injected ICustomerDetail service; customerID arrives
 * as a string and is passed on without being parsed.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerApiController : ApiController
    {
        public ICustomerDetail CustomerDetail { get; set; }

        public CustomerApiController(ICustomerDetail customerDetail)
        {
            this.CustomerDetail = customerDetail;
        }

        [HttpGet]
        public CustomerDetailModel GetCustomerDetailById(string customerID)
        {
            return CustomerDetail.GetCustomerById(customerID);
        }
    }

}
