/*
 * Returns every customer as a CustomerLookup entry for lookup controls, through the injected
 * ICustomerDetail service; ToList enumerates the result inside the action.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerLookupController : ApiController
    {
        ICustomerDetail CustomerDetail { get; set; }
        public CustomerLookupController(ICustomerDetail customerDetail)
        {
            this.CustomerDetail = customerDetail;
        }

        [HttpGet]
        public List<CustomerLookup> GetCustomerforLookup()
        {
            return CustomerDetail.GetCustomerLookup().ToList();
        }
    }
}
