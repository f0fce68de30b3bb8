/*
 * On GET, returns the invoices available to cash application for one client and customer,
 * optionally narrowed by invoice number. The work is delegated to IClientCash, and the result is
 * read into a List before serialization.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using JALRINEX.Models;
using JALRINEX.Business;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientCashInvoiceApiController : ApiController
    {
        public IClientCash ClientCash { get; set; }

        public ClientCashInvoiceApiController(IClientCash clientCash)
        {
            ClientCash = clientCash;
        }
        [HttpGet]
        public List<ClientCashInvoiceModel> GetInvoices(int clientId,int customerId,string invoiceNo="")
        {
            return ClientCash.GetInvoiceforCashApplication(clientId,customerId,invoiceNo).ToList();
        }

    }
}
