/*
 * Returns the loan ledger report for a filter model sent in a PUT body. It delegates entirely to
 * ILoanLedgerReport and returns its ResultModel.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class LoanLedgerReportApiController: ApiController
    {
        public ILoanLedgerReport LoanLedgerReport { get; set; }
        public LoanLedgerReportApiController(ILoanLedgerReport loanLedgerReport)
        {
            LoanLedgerReport = loanLedgerReport;
        }
        [HttpPut]
        public ResultModel GetLoanLedgerReport(LoanLedgerReportModel reportFilter)
        {
            return LoanLedgerReport.GetLoanLedgerReport(reportFilter);
        }
    }
}
