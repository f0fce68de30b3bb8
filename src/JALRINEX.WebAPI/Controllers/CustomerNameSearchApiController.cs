/*
 * Returns a customer's details by the customerName parameter, which is an int, through the
 * injected ICustomerDetail service's GetCustomerByName.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers

{
    public class CustomerNameSearchApiController : ApiController
    {
        public ICustomerDetail CustomerDetail { get; set; }
        public CustomerNameSearchApiController(ICustomerDetail customerDetail)
        {
            this.CustomerDetail = customerDetail;
        }

        [HttpGet]
        public CustomerDetailModel GetCustomerDetailByName(int customerName)
        {
            return CustomerDetail.GetCustomerByName(customerName);
        }
    }
}
