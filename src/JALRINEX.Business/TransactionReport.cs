/*
 * Produces ledger reports over LoanTransaction: transaction lists with running balances, debit and
 * credit totals, sums per transaction type, exports and single-transaction reversal. Ledger holds
 * the SQL fragments every query shares. Signed turns an amount into its balance effect, Scope
 * limits rows by client, sub-loan, customer and end date, Period adds type and start date, and
 * Param fills their parameters from one filter. TransactionReport passes filters to
 * Ledger.Transactions or Summary and wraps the rows with ReportKit. Ledger.Position derives
 * collateral and availability from the same fragments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ClosedXML.Excel;
using iTextSharp.text;
using JALRINEX.Extensions;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ITransactionReport
    {
        ResultModel GetTransactionReportLookUp();
        ResultModel GetTransactionFeeandSubType(int typeId);
        IEnumerable<TransactionListModel> GetTransactionReport(TransactionFilterModel filter);
        IEnumerable<TransactionListModel> GetTransactionReportList(TransactionFilterModel filter);
        TransactionReportFooterModel GetTransactionReportFooter(TransactionFilterModel filter);
        DataTable ExportTransactionReportDT(TransactionFilterModel filter);
        XLWorkbook ExportTransactionReportInExcel(DataSet dataSet);
        void RenderTransactionReportInPDF(DataSet dataSet, Document document);
        ResultModel GetClientTransactionReport(TransactionFilterModel filter);
        ResultModel GetTransactionSummary(TransactionSummarySearchModel filter);
        ReportExportModel ExportTransactionSummary(TransactionSummarySearchModel filter);
        ResultModel GetClientTransactionSummary(ClientTransactionSummarySearchModel filter);
        ReportExportModel ExportClientTransactionSummary(ClientTransactionSummarySearchModel filter);
        ReportExportModel ExportClientTransactionDetails(ClientTransactionSummarySearchModel filter);
        ResponseModel ReverseTransaction(TransactionReversalModel reversal);
    }

    /// <summary>Loan transactions: lists with running balances, footers, summaries per type, exports and reversal.</summary>
    public class TransactionReport : ITransactionReport
    {
        public ResultModel GetTransactionReportLookUp()
        {
            return ReportKit.Lookups(DbHelper.Query<BaseLookupInt>("SELECT TypeName text, Id value FROM TransactionType ORDER BY TypeName"));
        }

        public ResultModel GetTransactionFeeandSubType(int typeId)
        {
            // One query loads all subtypes of the type, and IsFee then splits them into fee types
            // and ordinary subtypes.
            var subTypes = DbHelper.Query<SubType>("SELECT SubTypeName text, Id value, IsFee FROM TransactionSubType WHERE TransactionTypeId = @typeId ORDER BY SubTypeName", new { typeId });
            return ReportKit.Ok(new
            {
                FeeTypes = subTypes.Where(s => s.IsFee).Select(s => new BaseLookupInt { text = s.text, value = s.value }),
                SubTypes = subTypes.Where(s => !s.IsFee).Select(s => new BaseLookupInt { text = s.text, value = s.value })
            });
        }

        public IEnumerable<TransactionListModel> GetTransactionReport(TransactionFilterModel filter)
        {
            return Ledger.Transactions(filter);
        }

        public IEnumerable<TransactionListModel> GetTransactionReportList(TransactionFilterModel filter)
        {
            return Ledger.Transactions(filter);
        }

        public TransactionReportFooterModel GetTransactionReportFooter(TransactionFilterModel filter)
        {
            // Runs the full list query and totals it in memory. Debit and Credit are the positive
            // and negative sides of the signed amount.
            var rows = Ledger.Transactions(filter);
            return new TransactionReportFooterModel
            {
                TransactionCount = rows.Count,
                TotalDebit = rows.Sum(r => r.Debit),
                TotalCredit = rows.Sum(r => r.Credit)
            };
        }

        public DataTable ExportTransactionReportDT(TransactionFilterModel filter)
        {
            return Ledger.Transactions(filter).ToDataTable();
        }

        public XLWorkbook ExportTransactionReportInExcel(DataSet dataSet)
        {
            return ReportKit.Excel(dataSet);
        }

        public void RenderTransactionReportInPDF(DataSet dataSet, Document document)
        {
            ReportKit.Pdf(dataSet, document);
        }

        public ResultModel GetClientTransactionReport(TransactionFilterModel filter)
        {
            return ReportKit.Ok(Ledger.Transactions(filter));
        }

        public ResultModel GetTransactionSummary(TransactionSummarySearchModel filter)
        {
            return ReportKit.Ok(Summary(filter, false));
        }

        public ReportExportModel ExportTransactionSummary(TransactionSummarySearchModel filter)
        {
            return ReportKit.Export("Transaction Summary", filter.reportType, "TransactionSummaryDataSet", Summary(filter, false), "rptTransactionSummary.rdlc");
        }

        public ResultModel GetClientTransactionSummary(ClientTransactionSummarySearchModel filter)
        {
            return ReportKit.Ok(Summary(filter, true));
        }

        public ReportExportModel ExportClientTransactionSummary(ClientTransactionSummarySearchModel filter)
        {
            return ReportKit.Export("Client Transaction Summary", filter.reportType, "ClientTransactionSummaryDataSet", Summary(filter, true), "rptClientTransactionSummary.rdlc");
        }

        public ReportExportModel ExportClientTransactionDetails(ClientTransactionSummarySearchModel filter)
        {
            return ReportKit.Export("Client Transaction Details", filter.reportType, "TransactionDataSet", Ledger.Transactions(filter), "rptClientTransaction.rdlc");
        }

        public ResponseModel ReverseTransaction(TransactionReversalModel reversal)
        {
            // Does the reversal in one statement. The CTE flags the original as reversed only if
            // it is not already reversed and is not itself a reversal. The insert then copies it
            // with the amount negated, IsReversed true and ReversalOfId pointing to it. Both rows
            // then count 0 in Signed and drop out of summaries. When nothing matched, nothing is
            // inserted and id is null.
            var id = DbHelper.Scalar<int?>(@"WITH o AS (UPDATE LoanTransaction SET IsReversed = true
                    WHERE Id = @TransactionId AND NOT IsReversed AND ReversalOfId IS NULL RETURNING *)
                INSERT INTO LoanTransaction (ClientId, SubLoanId, CustomerId, InvoiceId, TransactionType, FeeTypeId, Amount, Description, IsReversed, ReversalOfId, CreatedBy)
                SELECT ClientId, SubLoanId, CustomerId, InvoiceId, TransactionType, FeeTypeId, -Amount, 'Reversal: ' || COALESCE(@Reason, Description, ''), true, Id, @UserId FROM o
                RETURNING Id", reversal);
            return id == null
                ? new ResponseModel { Status = (int)Status.Fail, Message = "Transaction not found or already reversed" }
                : new ResponseModel { Id = id.Value, Status = (int)Status.Success, Message = "Transaction reversed" };
        }

        private static List<TransactionSummaryModel> Summary(LedgerFilterModel filter, bool perClient)
        {
            // For the per-client summary, the client columns are added to the select, group and
            // order lists alike, so each client gets one row per type.
            var client = perClient ? "t.ClientId, c.ClientName, " : "";
            // Amount is the raw sum, not the signed one. Reversed transactions are left out, and
            // both Scope and Period apply.
            return DbHelper.Query<TransactionSummaryModel>($@"SELECT {client}t.TransactionType, COUNT(*) TransactionCount, SUM(t.Amount) Amount
                FROM LoanTransaction t JOIN Client c ON c.Id = t.ClientId WHERE NOT t.IsReversed AND {Ledger.Scope} AND {Ledger.Period}
                GROUP BY {client}t.TransactionType ORDER BY {client}t.TransactionType", Ledger.Param(filter));
        }

        private class SubType : BaseLookupInt
        {
            public bool IsFee { get; set; }
        }
    }

    /// <summary>Transaction and collateral queries the ledger reports share.</summary>
    internal static class Ledger
    {
        /// <summary>
        /// Reversed rows contribute 0; otherwise the amount is multiplied by its type's Sign, or by
        /// 1 when no type has that name. Example: Amount 100 with Sign -1 gives -100, shown as
        /// Credit 100 and Debit 0.
        /// </summary>
        public const string Signed = "CASE WHEN t.IsReversed THEN 0 ELSE t.Amount * COALESCE((SELECT tt.Sign FROM TransactionType tt WHERE tt.TypeName = t.TransactionType), 1) END";
        /// <summary>
        /// An id of 0 turns that filter off. EndDate is the upper bound for every list and summary
        /// query.
        /// </summary>
        public const string Scope = @"(@ClientId = 0 OR t.ClientId = @ClientId) AND (@SubLoanId = 0 OR t.SubLoanId = @SubLoanId)
            AND (@CustomerId = 0 OR t.CustomerId = @CustomerId) AND t.TransactionDate <= @EndDate";
        /// <summary>
        /// A null or empty type and a null start date turn those filters off.
        /// </summary>
        public const string Period = "(COALESCE(@TransactionType, '') = '' OR t.TransactionType = @TransactionType) AND (@StartDate::date IS NULL OR t.TransactionDate >= @StartDate)";

        public static object Param(LedgerFilterModel filter)
        {
            // Dates are cut to the day. EndDate falls back to AsOfDate and then today, and AsOf
            // falls back to EndDate and then today. With only AsOfDate set, both equal it; with
            // neither set, both are today.
            return new
            {
                filter.ClientId,
                filter.SubLoanId,
                filter.CustomerId,
                filter.TransactionType,
                StartDate = filter.StartDate?.Date,
                EndDate = (filter.EndDate ?? filter.AsOfDate ?? DateTime.Today).Date,
                AsOf = (filter.AsOfDate ?? filter.EndDate ?? DateTime.Today).Date
            };
        }

        public static List<TransactionListModel> Transactions(LedgerFilterModel filter)
        {
            // Scope filters the inner query, so Balance sums every scoped transaction up to
            // EndDate per client. Period is applied outside and only hides rows. Example: +100
            // before StartDate and +50 inside the period show one row with Balance 150.
            return DbHelper.Query<TransactionListModel>($@"SELECT * FROM (SELECT t.Id, t.ClientId, c.ClientName, t.SubLoanId, s.SubLoanNo, t.CustomerId,
                    cu.CustomerName, i.InvoiceNo, t.TransactionDate, t.TransactionType, t.FeeTypeId, t.Description, t.Amount,
                    GREATEST({Signed}, 0) Debit, GREATEST(-{Signed}, 0) Credit, t.IsReversed, t.ReversalOfId,
                    SUM({Signed}) OVER (PARTITION BY t.ClientId ORDER BY t.TransactionDate, t.Id) Balance
                FROM LoanTransaction t JOIN Client c ON c.Id = t.ClientId LEFT JOIN SubLoan s ON s.Id = t.SubLoanId
                LEFT JOIN Customer cu ON cu.Id = t.CustomerId LEFT JOIN Invoice i ON i.Id = t.InvoiceId
                WHERE {Scope}) t
                WHERE {Period} ORDER BY t.ClientName, t.TransactionDate, t.Id", Param(filter));
        }

        /// <summary>Collateral, loan balance and availability per sub-loan, per client ("ClientId") or in total ("").</summary>
        public static List<ERS_C01ReportListModel> Position(LedgerFilterModel filter, string groupBy = null)
        {
            // Open balance of factored, not fully paid invoices dated up to AsOf. An invoice
            // without a sub-loan counts under the client's master sub-loan, or under its lowest Id
            // when none is master. The string ends inside the WHERE clause, so Ineligible can
            // append one more condition.
            const string open = "SELECT SUM(i.Amount - i.PaidAmount) FROM Invoice i WHERE i.ClientId = s.ClientId AND COALESCE(i.SubLoanId, (SELECT m.Id FROM SubLoan m WHERE m.ClientId = i.ClientId ORDER BY m.IsMasterLoan DESC, m.Id LIMIT 1)) = s.Id AND i.IsFactored AND i.Amount > i.PaidAmount AND i.InvoiceDate <= @AsOf";
            // Ends with IN so each use appends its own type list. It honours StartDate and skips
            // reversed rows.
            const string moved = "SELECT SUM(t.Amount) FROM LoanTransaction t WHERE t.SubLoanId = s.Id AND NOT t.IsReversed AND (@StartDate::date IS NULL OR t.TransactionDate >= @StartDate) AND t.TransactionDate <= @AsOf AND t.TransactionType IN ";
            // Only active sub-loans are included, and LoanBalance covers every transaction up to
            // AsOf regardless of StartDate.
            var rows = $@"SELECT s.ClientId, c.ClientNo, c.ClientName, s.Id SubLoanId, s.SubLoanNo, s.CreditLimit, s.AdvanceRate,
                    COALESCE(({open}), 0) GrossAR, COALESCE(({open} AND NOT i.IsEligible), 0) Ineligible,
                    COALESCE((SELECT SUM({Signed}) FROM LoanTransaction t WHERE t.SubLoanId = s.Id AND t.TransactionDate <= @AsOf), 0) LoanBalance,
                    COALESCE(({moved}('Collection')), 0) Collections, COALESCE(({moved}('Advance', 'Funding')), 0) Advances
                FROM SubLoan s JOIN Client c ON c.Id = s.ClientId
                WHERE s.IsActive AND (@ClientId = 0 OR s.ClientId = @ClientId) AND (@SubLoanId = 0 OR s.Id = @SubLoanId)";
            // Example: GrossAR 10000, Ineligible 2000 and AdvanceRate 80 give EligibleAR 8000 and
            // GrossAvailability 6400. With CreditLimit 5000 and LoanBalance 3000, NetAvailability
            // is 5000 - 3000 = 2000.
            var figures = @"SELECT *, GrossAR - Ineligible EligibleAR, ROUND((GrossAR - Ineligible) * AdvanceRate / 100, 2) GrossAvailability,
                    LEAST(ROUND((GrossAR - Ineligible) * AdvanceRate / 100, 2), CreditLimit) - LoanBalance NetAvailability FROM p";
            // A null groupBy keeps one row per sub-loan, an empty string sums everything into one
            // Total row, and any other value groups by ClientId. ORDER BY 3 is the ClientName
            // column. Net availability is capped per sub-loan before it is summed.
            var sql = groupBy == null
                ? $"WITH p AS ({rows}) {figures} ORDER BY ClientName, SubLoanNo"
                : $@"WITH p AS ({rows}), f AS ({figures}) SELECT {(groupBy == "" ? "'Total' ClientName" : "ClientId, MIN(ClientNo) ClientNo, MIN(ClientName) ClientName")},
                    SUM(CreditLimit) CreditLimit, SUM(GrossAR) GrossAR, SUM(Ineligible) Ineligible, SUM(EligibleAR) EligibleAR,
                    SUM(GrossAvailability) GrossAvailability, SUM(LoanBalance) LoanBalance, SUM(NetAvailability) NetAvailability,
                    SUM(Collections) Collections, SUM(Advances) Advances FROM f {(groupBy == "" ? "" : "GROUP BY ClientId ORDER BY 3")}";
            return DbHelper.Query<ERS_C01ReportListModel>(sql, Param(filter));
        }
    }
}
