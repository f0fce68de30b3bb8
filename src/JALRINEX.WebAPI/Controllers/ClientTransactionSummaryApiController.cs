/*
 * Handles client transaction summaries. A PUT returns summary data for a valid filter, or the
 * validation messages for an invalid one. A POST exports the summary as a rendered report file
 * through ReportGeneratorWeb.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.WebAPI;
using JALRINEX.Models;
using log4net;
using Microsoft.Reporting.WebForms;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientTransactionSummaryApiController : ApiController
    {
        public ITransactionReport TransactionReport { get; set; }
        public ClientTransactionSummaryApiController(ITransactionReport transactionReport)
        {
            TransactionReport = transactionReport;
        }

        /// <summary>
        /// This service call for generate an Client Transaction Summary PDF Report Format.
        /// </summary>
        /// <param name="reportFilter"></param>
        /// <returns></returns>
        [HttpPut]
        public IHttpActionResult GetClientTransactionSummaryReport(ClientTransactionSummarySearchModel reportFilter)
        {
            // For a valid filter this returns the business layer's summary result itself, not an
            // empty success ResponseModel like the other export PUTs.
            if (ModelState.IsValid)
                return Ok(TransactionReport.GetClientTransactionSummary(reportFilter));
            // Invalid input still gets HTTP 200. The Fail status and the li-wrapped messages
            // signal the error.
            return Ok(new ResponseModel
            {
                Message = ModelState.GetErrorMessages(),
                Status = (int)Status.Fail
            });
        }
       
        [HttpPost]
        public HttpResponseMessage ExportTransactionSummary(ClientTransactionSummarySearchModel reportFilter)
        {
            return ReportGeneratorWeb.GetReportResult(TransactionReport.ExportClientTransactionSummary(reportFilter));
        }
    }
}
