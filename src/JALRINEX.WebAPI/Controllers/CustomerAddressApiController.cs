/*
 * Returns a customer's address as a single string for an id, through the injected ICustomerDetail
 * service held in a private property.
 */
using JALRINEX.Business;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerAddressApiController : ApiController
    {
        ICustomerDetail CustomerDetail { get; set; }
        public CustomerAddressApiController(ICustomerDetail customerDetail)
        {
            this.CustomerDetail = customerDetail;
        }

        [HttpGet]
        public string GetCustomerAddress(int id)
        {
            return CustomerDetail.GetCustomerAddress(id);
        }
    }
}
