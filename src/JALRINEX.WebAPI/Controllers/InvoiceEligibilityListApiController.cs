/*
 * Exposes two attribute-routed GET endpoints on the invoice service. One returns the invoice
 * eligibility list for client maintenance, with search values bound from the query string, and the
 * other returns customer lookup entries for one client.
 */
using System.Collections.Generic;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class InvoiceEligibilityListApiController : ApiController
    {
        public IInvoice Invoice  { get; set; }
        public InvoiceEligibilityListApiController(IInvoice  inv)
        {
            Invoice = inv;
        }

        /// <summary>
        /// The explicit route ties the URL to this method's name, independent of convention-based
        /// routing.
        /// </summary>
        [Route("api/InvoiceEligibilityListApi/getInvoiceListForClientMaintenance")]
        [HttpGet]
        public IEnumerable<InvoiceEligibilityListModel> getInvoiceListForClientMaintenance([FromUri]InvoiceEligibilityModel invoicesearch)
        {
            return Invoice.getInvoiceListForClientMaintenance(invoicesearch);
        }

        [Route("api/InvoiceEligibilityListApi/getCustomerLookUpforInvoiceEligibility")]
		  [HttpGet]
        public IEnumerable<BaseLookup> getCustomerLookUpforInvoiceEligibility(int clientId)
        {

            return Invoice.getCustomerLookUpforInvoiceEligibility(clientId);
        }
    }
}
