/*
 * Returns every customer number as an integer-keyed lookup entry, through the injected
 * ICustomerDetail service; ToList enumerates the result inside the action.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerNumberLookupController : ApiController
    {
        ICustomerDetail CustomerDetail { get; set; }
        public CustomerNumberLookupController(ICustomerDetail customerDetail)
        {
            this.CustomerDetail = customerDetail;
        }        

        [HttpGet]
        public List<BaseLookupInt> GetCustomerNumberforLookup()
        {
            return CustomerDetail.GetCustomerNumberforLookup().ToList();
        }
    }
}
