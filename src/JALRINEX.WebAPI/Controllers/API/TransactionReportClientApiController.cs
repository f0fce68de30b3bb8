/*
 * Serves the client transaction report and the fee and sub-type data for one transaction type id.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class TransactionReportClientApiController : ApiController
    {
        public ITransactionReport TransactionReport { get; set; }
        public TransactionReportClientApiController(ITransactionReport transactionReport)
        {
            TransactionReport = transactionReport;
        }

        [HttpPost]
        public ResultModel GetTransactionReport(TransactionFilterModel reportFilter)
        {
            // Forces IncludeParticipants to false on the bound filter before querying, the same
            // rule the client transaction export applies.
            reportFilter.IncludeParticipants = false;
            return TransactionReport.GetClientTransactionReport(reportFilter);
        }

        [HttpGet]
        public ResultModel GetTransactionFeeandSubType(int typeId)
        {
            return TransactionReport.GetTransactionFeeandSubType(typeId);
        }

    }
}
