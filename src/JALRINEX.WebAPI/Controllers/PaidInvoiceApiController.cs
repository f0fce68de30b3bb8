/*
 * Serves paid-invoice data through the injected IPaidInvoice service: customer names for a client,
 * paid customers for a client, and paid invoices that match a filter.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class PaidInvoiceApiController : ApiController
    {
        public IPaidInvoice PaidInvoice { get; set; }

        public PaidInvoiceApiController(IPaidInvoice paidInvoice)
        {
            PaidInvoice = paidInvoice;
        }

        [HttpGet]
        public IEnumerable<BaseLookupInt> GetPaidCustomerNameList(int clientId)
        {
            return PaidInvoice.GetPaidCustomerNameList(clientId);
        }

        [HttpPost]
        public IEnumerable<PaidInvoiceModel> GetPaidCustomerList([FromBody]PaidInvoiceModel model)
        {
            // Only ClientId is read from the body model, and a missing body would throw.
            return PaidInvoice.GetPaidCustomerList(model.ClientId);
        }

        [HttpPut]
        public IEnumerable<PaidInvoiceModel> GetPaidInvoiceListOnFilter([FromBody]PaidInvoiceModel model)
        {
            // PUT is used for this read, and the whole posted model goes to the service as the
            // filter.
            return PaidInvoice.GetPaidInvoiceListOnFilter(model);
        }

    }
}
