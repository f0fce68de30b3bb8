/*
 * Accepts a customer maintenance model by POST, passes it to the business layer's Save, and wraps
 * whatever Save returns in a 200 response.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using log4net;
using Microsoft.Reporting.WebForms;
using JALRINEX.Business;
using JALRINEX.WebAPI;
using JALRINEX.Models;
using System.Web;
using JALRINEX.Common;
namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerMaintenanceApiController : ApiController
    {
        public ICustomerMaintenance CustomerMaintenance { get; set; }

        public CustomerMaintenanceApiController(ICustomerMaintenance customerMaintenance)
        {
            CustomerMaintenance = customerMaintenance;

        }

        [HttpPost]
        public IHttpActionResult SaveCustomerMaintenance(CustomerMaintenanceModel model){
           // No ModelState check is made, so the model reaches Save exactly as it was bound.
           return Ok(CustomerMaintenance.Save(model));
        }
    }
}
