/*
 * Provides client transaction detail export as a two-step call. A PUT only validates the filter
 * and returns a success or failure ResponseModel. A POST then builds the report data from the same
 * filter and returns the rendered file.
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
    public class ClientTransactionReportApiController : ApiController
    {
        public ITransactionReport TransactionReport { get; set; }
        public ClientTransactionReportApiController(ITransactionReport transactionReport)
        {
            TransactionReport = transactionReport;
        }

        /// <summary>
        /// This service call for generate an Client Transaction Details PDF Report Format.
        /// </summary>
        /// <param name="reportFilter"></param>
        /// <returns></returns>
        [HttpPut]
        public IHttpActionResult ExportTransactionSummary(ClientTransactionSummarySearchModel reportFilter)
        {
            // Both outcomes return HTTP 200. The Status field, plus on failure the li-wrapped
            // messages from GetErrorMessages, tells the caller what happened.
            if (ModelState.IsValid)
                return Ok(new ResponseModel
                {
                    Message = string.Empty,
                    Status = (int)Status.Success
                });
            return Ok(new ResponseModel
            {
                Message = ModelState.GetErrorMessages(),
                Status = (int)Status.Fail
            });
        }
        [HttpPost]
        public HttpResponseMessage ExportClientTransactionDetails(ClientTransactionSummarySearchModel reportFilter)
        {
            // This POST does no ModelState check of its own, so it relies on the caller having
            // used the PUT first.
            return ReportGeneratorWeb.GetReportResult(TransactionReport.ExportClientTransactionDetails(reportFilter));
        }
    }
}
