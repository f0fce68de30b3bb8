/*
 * Works like the name filter but keyed on customer number. The number string from the query string
 * goes to ICustomerDetail.GetCustomerNoLookup, and the lookup entries come back as a List.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerNoFilterApiController : ApiController
    {
        private ICustomerDetail CustomerDetail { get; set; }
        public CustomerNoFilterApiController(ICustomerDetail customerDetail)
        {
            CustomerDetail = customerDetail;
        }

        [HttpGet]
        public List<CustomerLookup> GetCustomerNobyFilter(string number)
        {
            return CustomerDetail.GetCustomerNoLookup(number).ToList();
        }
    }
}
