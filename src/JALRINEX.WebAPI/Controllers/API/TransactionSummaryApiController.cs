/*
 * Serves the transaction summary report. PUT returns its data as a ResultModel, and POST renders
 * the export that the transaction report service builds from the same search model.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class TransactionSummaryApiController : ApiController
    {
        public ITransactionReport TransactionReport { get; set; }
        public TransactionSummaryApiController(ITransactionReport transactionReport)
        {
            TransactionReport = transactionReport;
        }

        [HttpPut]
        public ResultModel GetTransactionSummaryReport(TransactionSummarySearchModel reportFilter)
        {
            // The search model is bound from the request body, as Web API does for complex types
            // on PUT.
            return TransactionReport.GetTransactionSummary(reportFilter);
        }

        [HttpPost]
        public HttpResponseMessage ExportTransactionSummary(TransactionSummarySearchModel reportFilter)
        {
            return ReportGeneratorWeb.GetReportResult(TransactionReport.ExportTransactionSummary(reportFilter));
        }
    }
}
