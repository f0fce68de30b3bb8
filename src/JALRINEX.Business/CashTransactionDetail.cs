/*
 * Cash transaction report: the same Ledger.Transactions rows feed the on-screen summary and the
 * RDLC export, and both are limited to collections.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface ICashTransactionDetail
    {
        ResultModel getCashTransactionDetailLookUps();
        ResultModel getCashTransactionSummary(CashTransactionSearchModel search);
        ReportExportModel ExportCashTransactionReport(CashTransactionSearchModel search);
    }

    /// <summary>Cash received: the collection transactions of a period.</summary>
    public class CashTransactionDetail : ICashTransactionDetail
    {
        public ResultModel getCashTransactionDetailLookUps()
        {
            return ReportKit.Lookups();
        }

        public ResultModel getCashTransactionSummary(CashTransactionSearchModel search)
        {
            return ReportKit.Ok(Rows(search));
        }

        public ReportExportModel ExportCashTransactionReport(CashTransactionSearchModel search)
        {
            return ReportKit.Export("Cash Transaction Detail", search.reportType, "CashTransactionDataSet", Rows(search), "rptCashTransactionDetail.rdlc");
        }

        private static List<TransactionListModel> Rows(CashTransactionSearchModel search)
        {
            // The caller's search object is changed in place. Whatever TransactionType it held is
            // replaced by Collection before the ledger query, so this report cannot be switched to
            // other transaction types.
            search.TransactionType = "Collection";
            return Ledger.Transactions(search);
        }
    }
}
