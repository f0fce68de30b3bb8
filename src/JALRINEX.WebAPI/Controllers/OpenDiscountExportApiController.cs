/*
 * Exports the open discount report for a client, using IOpenDiscount for the report description
 * and ReportGeneratorWeb for the file response.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class OpenDiscountExportApiController : ApiController
    {
        public IOpenDiscount OpenDiscount { get; set; }

        public OpenDiscountExportApiController(IOpenDiscount openDiscount)
        {
            OpenDiscount = openDiscount;
        }
        [HttpPost]
        public HttpResponseMessage ExportOpenDiscountClientReport(OpenDiscountSearchModel Client)
        {
            // A client may send the text "null" as the invoice number. It is turned into a real
            // null before the search, so the search does not filter on that literal word.
            Client.InvoiceNo = Client.InvoiceNo == "null" ? null : Client.InvoiceNo;
            var result = OpenDiscount.ExportOpenDiscountClientReport(Client);
            return ReportGeneratorWeb.GetReportResult(result, null);
        }
    }
}
