/*
 * Serves over GET the customer maintenance type lookup, returning whatever list the injected
 * ICustomerMaintenance service's GetTypeLookup produces.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Extensions;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerMaintenanceLookupApiController : ApiController
    {
        //dependency injection
        public ICustomerMaintenance CustomerMaintenance { get; set; }
        public CustomerMaintenanceLookupApiController(ICustomerMaintenance customerMaintenance)
        {
            CustomerMaintenance = customerMaintenance;
        }

        /// <summary>
        /// The action name differs from the service method it calls:
        /// GetCustomerMaintenanceTypeLookup maps to GetTypeLookup.
        /// </summary>
        [HttpGet]
        public IEnumerable<BaseLookup> GetCustomerMaintenanceTypeLookup()
        {
            return CustomerMaintenance.GetTypeLookup();
        }
    }
}
