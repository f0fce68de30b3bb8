/*
 * Returns the open discount report for a filter and exports it as a file through
 * ReportGeneratorWeb, both via IOpenDiscount.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class OpenDiscountApiController : ApiController
    {
        public IOpenDiscount OpenDiscount { get; set; }
        public OpenDiscountApiController(IOpenDiscount openDiscount)
        {
            OpenDiscount = openDiscount;
        }

        [HttpPut]
        public ResultModel GetOpenDiscountReport(OpenDiscountSearchModel Client)
        {
            return OpenDiscount.GetOpenDiscountReport(Client);
        }

        [HttpPost]
        public System.Net.Http.HttpResponseMessage ExportOpenDiscounteReport(OpenDiscountSearchModel Client)
        {
            // Only the export turns a literal "null" InvoiceNo into a real null; the PUT report
            // passes the value through as received.
            Client.InvoiceNo = Client.InvoiceNo == "null" ? null : Client.InvoiceNo;
            return ReportGeneratorWeb.GetReportResult(OpenDiscount.ExportOpenDiscountReport(Client));
        }
    }
}
