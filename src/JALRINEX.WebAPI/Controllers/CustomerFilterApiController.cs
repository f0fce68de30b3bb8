/*
 * Returns the customer lookup entries that ICustomerDetail.GetCustomerLookup gives for a name
 * taken from the query string. The result is materialized into a List before serialization, and
 * the dependency is held in a private property.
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
    public class CustomerFilterApiController : ApiController
    {
        private ICustomerDetail CustomerDetail { get; set; }
        public CustomerFilterApiController(ICustomerDetail customerDetail)
        {
            CustomerDetail = customerDetail;
        }

        [HttpGet]
        public List<CustomerLookup> GetCustomerbyFilter(string name)
        {
            return CustomerDetail.GetCustomerLookup(name).ToList();
        }
    }
}
