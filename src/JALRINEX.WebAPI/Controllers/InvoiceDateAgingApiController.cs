using JALRINEX.Business;
using JALRINEX.WebAPI;
using JALRINEX.Models;
using log4net;
using Microsoft.Reporting.WebForms;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
   public class InvoiceDateAgingApiController : ApiController
    {
        public IInvoiceDateAging InvoiceDateAging { get; set; }
        public InvoiceDateAgingApiController(IInvoiceDateAging invDateAging)
        {
            InvoiceDateAging = invDateAging;
        }

        /// <summary>
        /// GetARAgingLookUps method will return all the fields lookup values which are used in 
        /// search criteria field of ARAgingReportPage.
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ResultModel getARAgingLookUps()
        {
            // One call returns every lookup used by the search criteria, wrapped in a ResultModel.
            return InvoiceDateAging.getInvoiceDateAgingLookUps();
        }

        /// <summary>
        /// This service call for view an Invoice Aging PDF Report in the Invoice Date Aging page.
        /// </summary>
        /// <param name="invDateAgingSearch"></param>
        /// <returns></returns>
        [HttpPut]
        public IHttpActionResult getInvoiceDateAgingSummaryDetail(InvoiceDateAgingSearchModel invDateAgingSearch)
        {
            // A PUT so the search model travels in the body; the business result is returned with
            // 200 as is.
            return Ok(InvoiceDateAging.getInvoiceDateAgingSummaryDetail(invDateAgingSearch));
        }

        /// <summary>
        /// This service call for generate an Invoice Aging PDF Report Format.
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        [HttpPost]
        public HttpResponseMessage ExportInvoiceDateAgingReport(InvoiceDateAgingSearchModel search)
        {
            // The POST returns the generated report file directly as the HTTP response.
            return ReportGeneratorWeb.GetReportResult(InvoiceDateAging.ExportInvoiceDateAgingReport(search));
        }
    }
}
