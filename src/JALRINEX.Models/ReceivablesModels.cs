/*
 * Holds the data shapes of the receivable reports and has no logic: a user identity in its own
 * namespace, a common report filter, the search models built on it and the row models the reports
 * return. Seven of the nine search models inherit ReceivableFilterModel unchanged.
 * ChargeBackSearchModel adds a charge-back type and IneligibleInvoiceReportModel adds a reason
 * code. The row models are independent classes, except ChargeBackReportModelGrid2, which is
 * ChargeBackListModel with nothing added.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models.AuthenticationModel
{
    /// <summary>The signed-in user on whose behalf a change is made.</summary>
    public class UserIdentity
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
    }
}

namespace JALRINEX.Models
{
    /// <summary>Common filter of the receivable reports.</summary>
    public class ReceivableFilterModel
    {
        /// <summary>
        /// The ids are plain ints, so a filter that never sets them holds 0 rather than null. The
        /// dates are nullable and stay null when unset.
        /// </summary>
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        public DateTime? AsOfDate { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string InvoiceNo { get; set; }
        /// <summary>
        /// Spelled reportType, like ClientAgingModel and PaidInvoiceModel, while
        /// ClientSurchargeReportModel uses ReportType; case-sensitive mapping treats the two
        /// spellings as different members.
        /// </summary>
        public string reportType { get; set; }
    }

    public class ARAgingSearchModel : ReceivableFilterModel
    {
    }

    public class InvoiceDateAgingSearchModel : ReceivableFilterModel
    {
    }

    public class CustomerAgingModel : ReceivableFilterModel
    {
    }

    public class OpenDiscountSearchModel : ReceivableFilterModel
    {
    }

    public class NonFactoredInvoiceModel : ReceivableFilterModel
    {
    }

    public class ChargeBackSearchModel : ReceivableFilterModel
    {
        /// <summary>
        /// A plain int, so an unset charge-back type is 0.
        /// </summary>
        public int ChargeBackType { get; set; }
    }

    public class ChargeBackReportFiltersModel : ReceivableFilterModel
    {
    }

    public class SurchargeReportSearchModel : ReceivableFilterModel
    {
    }

    public class IneligibleInvoiceReportModel : ReceivableFilterModel
    {
        public string ReasonCode { get; set; }
    }

    public class ClientAgingModel
    {
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        /// <summary>
        /// Not nullable here, unlike the filter's AsOfDate, so an unset value is DateTime.MinValue
        /// instead of null.
        /// </summary>
        public DateTime AsOfDate { get; set; }
        public string AssignmentNo { get; set; }
        public string InvoiceNo { get; set; }
        public string reportType { get; set; }
    }

    /// <summary>An aging row: one customer or one invoice, its balance spread over age buckets.</summary>
    public class ClientAgingListModel
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public string AssignmentNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no ineligible code at all; IneligibleReason is a separate
        /// text value, and nothing here ties it to the id.
        /// </summary>
        public int? IneligibleCodeId { get; set; }
        public string IneligibleReason { get; set; }
        public int Days { get; set; }
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
        /// <summary>
        /// Current, Days31To60, Days61To90, Days91To120 and Over120 are the five age buckets; the
        /// class neither computes them nor ties their sum to Balance.
        /// </summary>
        public decimal Current { get; set; }
        public decimal Days31To60 { get; set; }
        public decimal Days61To90 { get; set; }
        public decimal Days91To120 { get; set; }
        public decimal Over120 { get; set; }
        public decimal DiscountAmount { get; set; }
    }

    public class PaidInvoiceModel
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? PaidDate { get; set; }
        /// <summary>
        /// Besides a paid invoice's own values, the class carries the date range, invoice count and
        /// report type of the request, so one type can hold both filter and result data.
        /// </summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public decimal Amount { get; set; }
        public decimal PaidAmount { get; set; }
        public int InvoiceCount { get; set; }
        public string reportType { get; set; }
    }

    public class NonFactoredInvoiceListModel
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public int InvoiceCount { get; set; }
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
    }

    public class ChargeBackListModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string InvoiceNo { get; set; }
        /// <summary>
        /// Not nullable, unlike the invoice dates of the other row models, so an unset value is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime TransactionDate { get; set; }
        public int ChargeBackType { get; set; }
        public string ChargeBackTypeName { get; set; }
        public decimal Amount { get; set; }
        public string Description { get; set; }
        public int ChargeBackCount { get; set; }
    }

    public class ChargeBackReportModelGrid2 : ChargeBackListModel
    {
    }

    public class ClientSurchargeReportModel
    {
        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        public DateTime? AsOfDate { get; set; }
        public DateTime? FromDate { get; set; }
        public int SurchargeCount { get; set; }
        public decimal SurchargeAmount { get; set; }
        public string ReportType { get; set; }
    }

    public class CustomerStatementModel
    {
        public int CustomerId { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public decimal Balance { get; set; }
    }
}
