/*
 * Returns the customer type lookup as integer-keyed entries from the injected ICustomerDetail
 * service's GetCustomerType; the GET takes no arguments.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerTypeLookupApiController : ApiController
    {
        public ICustomerDetail CustomerDetail { get; set; }

        public CustomerTypeLookupApiController(ICustomerDetail customerDetail)
        {
            this.CustomerDetail = customerDetail;
        }

        [HttpGet]
        public IEnumerable<BaseLookupInt> GetCustomerTypeLookup()
        {
            return CustomerDetail.GetCustomerType();
        }
    }
}
