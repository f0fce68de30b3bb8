/*
 * Resolves a customer id to its customer number string through the injected ICustomerDetail
 * service, returning the service's value unchanged.
 */
using JALRINEX.Business;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerNumberforCustomerApiController : ApiController
    {
        ICustomerDetail CustomerDetail { get; set; }
        public CustomerNumberforCustomerApiController(ICustomerDetail customerDetail)
        {
            this.CustomerDetail = customerDetail;
        }

        [HttpGet]
        public string GetCustomerNumberforCustomer(int customerid)
        {
            return CustomerDetail.GetCustomerNumberforCustomer(customerid);
        }
    }
}
