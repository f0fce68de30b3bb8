/*
 * Serves the client ineligible invoice report, as a PUT that returns the data and a POST that
 * returns an export file via ReportGeneratorWeb.GetReportResult. Before calling
 * IIneligibleInvoice, each action rewrites the placeholder filter values sent by the caller.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientIneligibleInvoiceApiController : ApiController
    {
        public IIneligibleInvoice IneligibleInvoice { get; set; }
        public ClientIneligibleInvoiceApiController(IIneligibleInvoice ineligibleInvoice)
        {
            IneligibleInvoice = ineligibleInvoice;
        }
        [HttpPut]
        public ResultModel GetIneligbleInoviceReport(IneligibleInvoiceReportModel Client)
        {
            // A ReasonCode of "0" becomes an empty string here, while the export below turns it
            // into null; other values pass through unchanged.
            Client.ReasonCode = Client.ReasonCode == "0" ? string.Empty : Client.ReasonCode;
            return IneligibleInvoice.GetIneligbleInoviceReportforClient(Client);
        }

        [HttpPost]
        public HttpResponseMessage ExportIneligbleInoviceReport(IneligibleInvoiceReportModel Client)
        {
            // The literal text "null" for InvoiceNo or ReasonCode, and "0" for ReasonCode, are
            // turned into a real null before the export call.
            Client.InvoiceNo = Client.InvoiceNo == "null" ? null : Client.InvoiceNo;
            Client.ReasonCode = (Client.ReasonCode == "0" || Client.ReasonCode == "null") ? null : Client.ReasonCode;
            return ReportGeneratorWeb.GetReportResult(IneligibleInvoice.ExportIneligbleInoviceReportClient(Client));
        }
    }
}
