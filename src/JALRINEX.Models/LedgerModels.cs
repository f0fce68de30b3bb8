/*
 * Declares the request and row types of the loan ledger and transaction reports. Every report
 * filter derives from LedgerFilterModel, which extends the grid request, so each filter carries
 * paging, ordering and search fields plus client, sub-loan, customer, type and date filters; most
 * report filters add nothing and exist only as distinct types. The three grid row types derive
 * from the empty SearchDetail base, and each has a matching response type with a Draw value, two
 * record counts and a data list. The types hold data only; no member computes anything.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models.AuthenticationModel;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    /// <summary>Common filter of the loan and transaction reports.</summary>
    public class LedgerFilterModel : GridServerProcessingModel
    {
        /// <summary>
        /// ClientId, SubLoanId and CustomerId are plain ints, so an omitted value arrives as 0; the
        /// model itself does not say what 0 means to a query.
        /// </summary>
        public int ClientId { get; set; }
        public int SubLoanId { get; set; }
        public int CustomerId { get; set; }
        public string TransactionType { get; set; }
        /// <summary>
        /// The three dates are nullable, so an absent date stays null rather than becoming
        /// DateTime.MinValue; nothing here checks their order or their relation to AsOfDate.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? AsOfDate { get; set; }
    }

    /// <summary>
    /// Adds one flag to the common filter; as a bool it is false when not sent.
    /// </summary>
    public class TransactionFilterModel : LedgerFilterModel
    {
        public bool IncludeParticipants { get; set; }
    }

    /// <summary>
    /// This and the following empty subclasses add no members; they give each report its own
    /// parameter type while accepting exactly the LedgerFilterModel fields.
    /// </summary>
    public class TransactionSummarySearchModel : LedgerFilterModel
    {
    }

    public class ClientTransactionSummarySearchModel : LedgerFilterModel
    {
    }

    public class AvailabilityReportSearchModel : LedgerFilterModel
    {
    }

    public class ManagementDashboardSearchModel : LedgerFilterModel
    {
    }

    public class CashTransactionSearchModel : LedgerFilterModel
    {
    }

    public class ERS_C01ReportModel : LedgerFilterModel
    {
    }

    public class ERS_T01ReportModel : LedgerFilterModel
    {
    }

    public class NOAReportModel : LedgerFilterModel
    {
        /// <summary>
        /// A nullable bool gives three states: true, false, or null when the request does not set
        /// it.
        /// </summary>
        public bool? NOASent { get; set; }
    }

    public class VerificationDetailSearchModel : LedgerFilterModel
    {
        /// <summary>
        /// Status is a free string with no validation; VerificationReportSearchModel inherits it
        /// unchanged.
        /// </summary>
        public string Status { get; set; }
    }

    public class VerificationReportSearchModel : VerificationDetailSearchModel
    {
    }

    public class LoanLedgerReportModel : LedgerFilterModel
    {
        /// <summary>
        /// GetLookUps is false unless sent; SubLoanNo and ClientName are strings carried next to
        /// the inherited SubLoanId and ClientId ints.
        /// </summary>
        public bool GetLookUps { get; set; }
        public string SubLoanNo { get; set; }
        public string ClientName { get; set; }
    }

    /// <summary>One loan transaction; Balance is the running loan balance where a ledger asks for it.</summary>
    public class TransactionListModel : SearchDetail
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        /// <summary>
        /// SubLoanId and CustomerId are nullable, so a transaction row can lack a sub-loan or
        /// customer id, while ClientId is a non-nullable int.
        /// </summary>
        public int? SubLoanId { get; set; }
        public string SubLoanNo { get; set; }
        public int? CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime TransactionDate { get; set; }
        public string TransactionType { get; set; }
        public int? FeeTypeId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Amount, Debit, Credit and Balance are separate stored values; nothing in this type
        /// derives one from the others.
        /// </summary>
        public decimal Amount { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public decimal Balance { get; set; }
        /// <summary>
        /// ReversalOfId is nullable, so a row can carry no reference to another transaction id;
        /// IsReversed is set independently of it.
        /// </summary>
        public bool IsReversed { get; set; }
        public int? ReversalOfId { get; set; }
    }

    /// <summary>
    /// Response envelope for the transaction grid: Draw is returned alongside the two counts and
    /// the page of rows. The lowercase names are kept as written, since anything reading members by
    /// name depends on that spelling.
    /// </summary>
    public class TransactionListResponseModel
    {
        public int Draw { get; set; }
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        public IList<TransactionListModel> data { get; set; }
    }

    /// <summary>
    /// Totals for a transaction report, kept apart from the grid envelope.
    /// </summary>
    public class TransactionReportFooterModel
    {
        public int TransactionCount { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
    }

    /// <summary>
    /// Takes its user identity members from UserIdentity rather than declaring a UserId field as
    /// some other action models in these files do.
    /// </summary>
    public class TransactionReversalModel : UserIdentity
    {
        public int TransactionId { get; set; }
        public string Reason { get; set; }
    }

    /// <summary>Totals of one transaction type (per client where grouped by client).</summary>
    public class TransactionSummaryModel
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string TransactionType { get; set; }
        /// <summary>
        /// TransactionCount and Amount arrive already aggregated; this type only carries them.
        /// </summary>
        public int TransactionCount { get; set; }
        public decimal Amount { get; set; }
    }

    /// <summary>The collateral and loan position of one sub-loan (or client) at a date.</summary>
    public class ERS_C01ReportListModel : SearchDetail
    {
        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        public int SubLoanId { get; set; }
        public string SubLoanNo { get; set; }
        /// <summary>
        /// All money and rate values are decimals calculated elsewhere; the type holds no formula
        /// linking GrossAR, Ineligible, EligibleAR, the availability figures and LoanBalance.
        /// </summary>
        public decimal CreditLimit { get; set; }
        public decimal AdvanceRate { get; set; }
        public decimal GrossAR { get; set; }
        public decimal Ineligible { get; set; }
        public decimal EligibleAR { get; set; }
        public decimal GrossAvailability { get; set; }
        public decimal LoanBalance { get; set; }
        public decimal NetAvailability { get; set; }
        public decimal Collections { get; set; }
        public decimal Advances { get; set; }
    }

    /// <summary>
    /// Grid envelope for the ERS_C01 rows, with the same shape as the transaction response.
    /// </summary>
    public class ERS_C01ReportListResponseModel
    {
        public int Draw { get; set; }
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        public IList<ERS_C01ReportListModel> data { get; set; }
    }

    public class NOAReportListModel : SearchDetail
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// NOADate is nullable, so a row can list a customer with no date recorded.
        /// </summary>
        public DateTime? NOADate { get; set; }
        public decimal Balance { get; set; }
    }

    public class NOAReportResponseModel
    {
        public int Draw { get; set; }
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        public IList<NOAReportListModel> data { get; set; }
    }

    /// <summary>
    /// Unlike the other report types it is built on neither LedgerFilterModel nor SearchDetail: it
    /// declares its own StartDate, EndDate and reportType next to the per-change fields, so one
    /// type carries both.
    /// </summary>
    public class TermChangeReportModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string CustomerName { get; set; }
        public string InvoiceNo { get; set; }
        /// <summary>
        /// Old and new terms appear both as nullable ids and as display strings, and the due dates
        /// as nullable dates, so either side of a change can be absent.
        /// </summary>
        public int? OldTermsId { get; set; }
        public int? NewTermsId { get; set; }
        public string OldTerms { get; set; }
        public string NewTerms { get; set; }
        public DateTime? OldDueDate { get; set; }
        public DateTime? NewDueDate { get; set; }
        public string Status { get; set; }
        public DateTime? ChangeDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string reportType { get; set; }
    }

    /// <summary>
    /// Plain row type without the SearchDetail base; VerificationDate and InvoiceAmount are
    /// non-nullable.
    /// </summary>
    public class VerificationListModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string InvoiceNo { get; set; }
        public decimal InvoiceAmount { get; set; }
        public DateTime VerificationDate { get; set; }
        public string ContactName { get; set; }
        public string Status { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// VerifiedCount and VerifiedAmount are carried values, not computed from the other fields.
        /// </summary>
        public int VerifiedCount { get; set; }
        public decimal VerifiedAmount { get; set; }
    }
}
