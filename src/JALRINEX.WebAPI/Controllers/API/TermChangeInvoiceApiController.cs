/*
 * Lists invoices for term changes and supplies invoice-number lookups, both scoped to a client and
 * a customer.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class TermChangeInvoiceApiController : ApiController
    {
        public ITerms Terms { get; set; }
        public IInvoice Invoice { get; set; }

        public TermChangeInvoiceApiController(ITerms terms)
        {
            Terms = terms;
        }

        [HttpGet]
        public List<TermChangeListModel> GetInvoices(int clientId, int customerId, string invoiceNo = "")
        {
            return Terms.GetInvoiceforTermChanges(clientId, customerId, invoiceNo).ToList();
        }

        [HttpPost]
        public IEnumerable<BaseLookup> getInvoiceNoLookup(TermsInvoiceLookupListModel srch)
        {
            return Terms.getInvoiceNoLookup(srch.ClientId, srch.CustomerId);
        }
    }
    /// <summary>
    /// Body model for the POST lookup, carrying the two ids that getInvoiceNoLookup forwards.
    /// </summary>
    public class TermsInvoiceLookupListModel
    {
        public int ClientId { get; set; }

        public int CustomerId { get; set; }
    }
}
