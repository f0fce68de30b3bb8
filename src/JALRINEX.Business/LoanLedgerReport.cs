/*
 * Both methods read ledger transactions through Ledger.Transactions with the caller's filter. The
 * screen version wraps them with ReportKit.Ok, and the export returns them bare.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface ILoanLedgerReport
    {
        ResultModel GetLoanLedgerReport(LoanLedgerReportModel filter);
        IEnumerable<TransactionListModel> ExportLoanLedgerReport(LoanLedgerReportModel filter);
    }

    /// <summary>Loan ledger: the transactions of a client or sub-loan with the running loan balance.</summary>
    public class LoanLedgerReport : ILoanLedgerReport
    {
        public ResultModel GetLoanLedgerReport(LoanLedgerReportModel filter)
        {
            // The shared lookup data is attached only when GetLookUps is set; otherwise LookUps is
            // null and only the ledger is sent.
            return ReportKit.Ok(new
            {
                LookUps = filter.GetLookUps ? ReportKit.Lookups().Data : null,
                Ledger = Ledger.Transactions(filter)
            });
        }

        /// <summary>
        /// Returns the plain transaction list rather than a ReportExportModel, which leaves any
        /// file rendering to the caller.
        /// </summary>
        public IEnumerable<TransactionListModel> ExportLoanLedgerReport(LoanLedgerReportModel filter)
        {
            return Ledger.Transactions(filter);
        }
    }
}
