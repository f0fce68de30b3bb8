/*
 * Offers three invoice lookups through the injected invoice service: invoice numbers for a client
 * and customer on GET, invoice lookup entries by name on POST, and full invoice details on PUT.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class InvoiceNoLookupApiController : ApiController
    {
        public IInvoice Invoice { get; set; }
        public InvoiceNoLookupApiController(IInvoice inv)
        {
            Invoice = inv;
        }

        [HttpGet]
        public IEnumerable<BaseLookup> getInvoiceNoLookup(int ClientId,int CustomerId)
        {

            return Invoice.getInvoiceNoLookup(ClientId, CustomerId);
        }

       [HttpPost]
        public List<InvoiceLookup> getInvoiceLookup(string name)
        {
            return Invoice.getInvoiceLookup(name).ToList();
        }

       [HttpPut]
        public InvoiceSearchModel getInvoiceDetails(InvoiceSearchForCashModel invsearch)
        {
            // Only InvoiceId is taken from the posted model and passed on.
            return Invoice.getInvoiceDetails(invsearch.InvoiceId);
        }
    }
}
