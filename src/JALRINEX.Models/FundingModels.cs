/*
 * Shapes funding approval and history data for grid screens. GridResponseModel<T> holds one page
 * of rows with its Draw value and counts, and each response type here closes that generic over a
 * row model. Approval requests use ClientFundingApprovalIIModel's single Id, UserId and Comment,
 * which name-only subclasses share. FundingApprovalModel gathers the client and participant lists
 * for both approval stages in one object. The remaining types carry history filters, lookups and
 * cash data.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class GridResponseModel<T>
    {
        public int Draw { get; set; }
        /// <summary>
        /// recordsTotal and recordsFiltered are set independently of data, so a page of 10 rows can
        /// report 500 and 120.
        /// </summary>
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        public IList<T> data { get; set; }
    }

    public class ClientFundingApprovalModel : SearchDetail
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        public int SubLoanId { get; set; }
        public string SubLoanName { get; set; }
        public string FeeType { get; set; }
        public decimal Amount { get; set; }
        public decimal FeeAmount { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestedBy { get; set; }
        public string ApprovedIBy { get; set; }
        public string Comment { get; set; }
    }

    public class ParticipantFundingApprovalModel : SearchDetail
    {
        public int Id { get; set; }
        public int ParticipantId { get; set; }
        public string ParticipantName { get; set; }
        public string ClientName { get; set; }
        public string SubLoanName { get; set; }
        public string PaymentType { get; set; }
        public string FeeType { get; set; }
        public decimal Amount { get; set; }
        public decimal FeeAmount { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestedBy { get; set; }
        public string ApprovedIBy { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// Takes one Id, unlike the list-based requests in ApprovalsModels, so each request covers a
    /// single funding record.
    /// </summary>
    public class ClientFundingApprovalIIModel
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// Name-only subclasses that add no members.
    /// </summary>
    public class ParticipantFundingApprovalIIModel : ClientFundingApprovalIIModel
    {
    }

    public class ClientFundDeleteModel : ClientFundingApprovalIIModel
    {
    }

    /// <summary>
    /// Closing GridResponseModel&lt;T&gt; over the row type gives a named type whose data is an
    /// IList&lt;ClientFundingApprovalModel&gt;.
    /// </summary>
    public class ClientFundingApprovalResponseModel : GridResponseModel<ClientFundingApprovalModel>
    {
    }

    public class ParticipantFundingApprovalResponseModel : GridResponseModel<ParticipantFundingApprovalModel>
    {
    }

    public class FundingApprovalModel
    {
        public IEnumerable<ClientFundingApprovalModel> ClientFundingApprovalI { get; set; }
        public IEnumerable<ClientFundingApprovalModel> ClientFundingApprovalII { get; set; }
        public IEnumerable<ParticipantFundingApprovalModel> ParticipantFundingApprovalI { get; set; }
        public IEnumerable<ParticipantFundingApprovalModel> ParticipantFundingApprovalII { get; set; }
    }

    public class FundingHistorySearchModel : GridServerProcessingModel
    {
        public int? ClientId { get; set; }
        public int? SubLoanId { get; set; }
        public int? ParticipantId { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Both dates are nullable, so either end of the range can be left null.
        /// </summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class FundingHistoryListModel : SearchDetail
    {
        public int Id { get; set; }
        public string ClientName { get; set; }
        public string ParticipantName { get; set; }
        public string SubLoanName { get; set; }
        public string PaymentType { get; set; }
        public string FeeType { get; set; }
        public decimal Amount { get; set; }
        public decimal FeeAmount { get; set; }
        public DateTime RequestDate { get; set; }
        /// <summary>
        /// Nullable beside the non-nullable RequestDate, so a record can have a request date but no
        /// funding date.
        /// </summary>
        public DateTime? FundingDate { get; set; }
        public string Status { get; set; }
        public string RequestedBy { get; set; }
        public string Comment { get; set; }
    }

    public class FundingHistoryResponseModel : GridResponseModel<FundingHistoryListModel>
    {
    }

    public class FundingHistoryLookupModel
    {
        public IEnumerable<BaseLookup> ClientLookup { get; set; }
        public IEnumerable<BaseLookup> SubLoanLookup { get; set; }
        public IEnumerable<BaseLookup> StatusLookup { get; set; }
    }

    public class ClientCashLookupModel
    {
        public IEnumerable<BaseLookup> ClientLookup { get; set; }
        public IEnumerable<BaseLookup> PaymentTypeLookup { get; set; }
    }

    public class ClientCashInvoiceModel
    {
        public int Id { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal Amount { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal Balance { get; set; }
    }

    public class OnAccountCashApprovalModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int? CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string CheckNo { get; set; }
        public DateTime ReceivedDate { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// These are separate fields. Nothing here keeps UnappliedAmount equal to Amount minus
        /// AppliedAmount, for example 500 minus 300.
        /// </summary>
        public decimal AppliedAmount { get; set; }
        public decimal UnappliedAmount { get; set; }
        public bool IsNonFactored { get; set; }
        public string Comment { get; set; }
    }

    public class ClientOnAccountCashApproveLiteModel
    {
        public IEnumerable<OnAccountCashApprovalModel> OnAccountCashApproval { get; set; }
        public IEnumerable<BaseLookup> ClientLookup { get; set; }
    }

    public class OnAccountCashLiteModel
    {
        /// <summary>
        /// Every filter is nullable here, while UnappliedCashReportModel takes ClientId and
        /// CustomerId as plain ints. The report type is also spelled reportType here but ReportType
        /// there.
        /// </summary>
        public int? ClientId { get; set; }
        public int? CustomerId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string reportType { get; set; }
    }

    public class UnappliedCashReportModel
    {
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        public string ReportType { get; set; }
    }
}
