/*
 * Declares the order, assignment, invoice and terms types of the order screens. Search types
 * extend the grid request, grid row types derive from SearchDetail, and each grid returns an
 * OrdersGridResponse<T> through an empty subclass that fixes T to one row type. Input types carry
 * DataAnnotations attributes whose error messages are what a failed check reports, and submission
 * types nest a list of order or invoice detail models under one client and, where present, one
 * customer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    /// <summary>
    /// Generic grid envelope: Draw, the total and filtered counts and one page of rows of type T.
    /// The lowercase names are kept as written, since anything reading members by name depends on
    /// that spelling.
    /// </summary>
    public class OrdersGridResponse<T>
    {
        public int Draw { get; set; }
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        public IList<T> data { get; set; }
    }

    /// <summary>
    /// Unlike LedgerFilterModel, ClientId and CustomerId are nullable here, so an absent filter is
    /// null rather than 0.
    /// </summary>
    public class OrderSearchModel : GridServerProcessingModel
    {
        public int? ClientId { get; set; }
        public int? CustomerId { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Status is a free string and ReasonCodeId a nullable id; FromDate and ToDate have no
        /// ordering check.
        /// </summary>
        public int? ReasonCodeId { get; set; }
        public string PONumber { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    /// <summary>
    /// Base order row; the pending, history and archive row types reuse all of it.
    /// </summary>
    public class OrderListModel : SearchDetail
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string PONumber { get; set; }
        public DateTime? OrderDate { get; set; }
        public DateTime? ShipDate { get; set; }
        public decimal Amount { get; set; }
        public string TermName { get; set; }
        public string StatusName { get; set; }
        public string ReasonCode { get; set; }
        public string Comments { get; set; }
    }

    /// <summary>
    /// Adds no members; it gives the pending grid its own row and response types.
    /// </summary>
    public class OrderPendingListModel : OrderListModel
    {
    }

    public class OrderHistoryListModel : OrderListModel
    {
    }

    /// <summary>
    /// Only the archive row adds a field: the nullable ArchivedDate.
    /// </summary>
    public class OrderArchiveListModel : OrderListModel
    {
        public DateTime? ArchivedDate { get; set; }
    }

    /// <summary>
    /// These three empty subclasses close OrdersGridResponse&lt;T&gt; over one row type each,
    /// giving every grid a named response type.
    /// </summary>
    public class OrderPendingListResponseModel : OrdersGridResponse<OrderPendingListModel>
    {
    }

    public class OrderHistoryResponseModel : OrdersGridResponse<OrderHistoryListModel>
    {
    }

    public class OrderArchiveListResponseModel : OrdersGridResponse<OrderArchiveListModel>
    {
    }

    /// <summary>
    /// One ReasonCodeId, Comments and UserId apply to all ids in Ids; ReasonCodeId has no Range, so
    /// 0 passes validation.
    /// </summary>
    public class OrderPendingUpdateModel
    {
        public List<int> Ids { get; set; }
        public int ReasonCodeId { get; set; }
        public string Comments { get; set; }
        public int UserId { get; set; }
    }

    public class OrderDetailModel
    {
        /// <summary>
        /// Required on PONumber rejects null, empty and whitespace-only values; Required on the
        /// nullable OrderDate rejects a missing date, which a non-nullable DateTime could not.
        /// </summary>
        [Required(ErrorMessage = "PO number is required")]
        public string PONumber { get; set; }
        [Required(ErrorMessage = "Order date is required")]
        public DateTime? OrderDate { get; set; }
        public DateTime? ShipDate { get; set; }
        /// <summary>
        /// Range(0.01, double.MaxValue) on a decimal: 0 and any negative amount fail, 0.01 passes;
        /// it is the only check on Amount.
        /// </summary>
        [Range(0.01, double.MaxValue, ErrorMessage = "Amount must be greater than zero")]
        public decimal Amount { get; set; }
        public int? TermId { get; set; }
        public string Comments { get; set; }
    }

    public class OrderSubmissionModel
    {
        /// <summary>
        /// The Range checks turn the default 0 into an error: ClientId = 0 reports "Client is
        /// required".
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Client is required")]
        public int ClientId { get; set; }
        [Range(1, int.MaxValue, ErrorMessage = "Customer is required")]
        public int CustomerId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Required on a list rejects only null, so an empty list is not rejected by this
        /// attribute.
        /// </summary>
        [Required(ErrorMessage = "Enter at least one order")]
        public List<OrderDetailModel> Orders { get; set; }
    }

    /// <summary>
    /// Row joining customer address fields with one order; Amount, OrderDate and PONumber are
    /// optional, so a row can hold customer fields without an order amount or date.
    /// </summary>
    public class ClientOrderModel : SearchDetail
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string PONumber { get; set; }
        public DateTime? OrderDate { get; set; }
        public decimal? Amount { get; set; }
        public string StatusName { get; set; }
    }

    /// <summary>
    /// CustomerName is required but CustomerId carries no Range, so 0 passes validation here while
    /// ClientId must be at least 1.
    /// </summary>
    public class ClientOrderDetailModel
    {
        [Range(1, int.MaxValue, ErrorMessage = "Client is required")]
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        [Required(ErrorMessage = "Customer name is required")]
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public int UserId { get; set; }
        [Required(ErrorMessage = "Enter at least one order")]
        public List<OrderDetailModel> Orders { get; set; }
    }

    /// <summary>
    /// Grid search for customers of one client; CustomerName and CustomerNo are free strings with
    /// no validation.
    /// </summary>
    public class ClientOrderCustomerFilteredModel : GridServerProcessingModel
    {
        public int ClientId { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNo { get; set; }
    }

    public class ClientOrderCustomerFilteredResponseModel : OrdersGridResponse<ClientOrderModel>
    {
    }

    /// <summary>
    /// Assignment header with its invoices nested in Invoices; only ClientId is validated here, and
    /// each InvoiceModel in the list carries its own Range and Required attributes.
    /// </summary>
    public class AssignmentModel
    {
        public int Id { get; set; }
        public string AssignmentNumber { get; set; }
        [Range(1, int.MaxValue, ErrorMessage = "Client is required")]
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public DateTime? AssignmentDate { get; set; }
        public int? DocumentTypeId { get; set; }
        public string DocumentType { get; set; }
        /// <summary>
        /// TotalAmount is a carried value; nothing here sums it from Invoices.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public string StatusName { get; set; }
        public bool IsSubmitted { get; set; }
        public string Comments { get; set; }
        public string ApproverNotes { get; set; }
        public int UserId { get; set; }
        public List<InvoiceModel> Invoices { get; set; }
    }

    /// <summary>
    /// Approval grid row; InvoiceCount and TotalAmount arrive precomputed.
    /// </summary>
    public class AssignmentApprovalModel : SearchDetail
    {
        public int Id { get; set; }
        public string AssignmentNumber { get; set; }
        public DateTime? AssignmentDate { get; set; }
        public string ClientName { get; set; }
        public string AccountExecutive { get; set; }
        public string StatusName { get; set; }
        public int InvoiceCount { get; set; }
        public decimal TotalAmount { get; set; }
    }

    public class AssignmentApprovalResponseModel : OrdersGridResponse<AssignmentApprovalModel>
    {
    }

    /// <summary>
    /// AssignmentId must be at least 1; IsApproved is false when not sent.
    /// </summary>
    public class AssignmentApproverActionModel
    {
        [Range(1, int.MaxValue, ErrorMessage = "Assignment is required")]
        public int AssignmentId { get; set; }
        public bool IsApproved { get; set; }
        public string Notes { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>
    /// Archive search with nullable client and date filters and a free AssignmentNumber string.
    /// </summary>
    public class AssignmentArchiveSearchModel : GridServerProcessingModel
    {
        public int? ClientId { get; set; }
        public string AssignmentNumber { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class AssignmentArchiveListModel : SearchDetail
    {
        public int Id { get; set; }
        public string AssignmentNumber { get; set; }
        public DateTime? AssignmentDate { get; set; }
        public string ClientName { get; set; }
        public string StatusName { get; set; }
        public int InvoiceCount { get; set; }
        public decimal TotalAmount { get; set; }
        public DateTime? ArchivedDate { get; set; }
    }

    public class AssignmentArchiveListResponseModel : OrdersGridResponse<AssignmentArchiveListModel>
    {
    }

    /// <summary>
    /// One UserId covers all ids in Ids, with no attribute on the list.
    /// </summary>
    public class RestoreModel
    {
        public List<int> Ids { get; set; }
        public int UserId { get; set; }
    }

    public class InvoiceModel
    {
        /// <summary>
        /// AssignmentId is nullable, so an invoice can carry no assignment id; ClientId and
        /// CustomerId must be at least 1 and InvoiceNo non-empty.
        /// </summary>
        public int Id { get; set; }
        public int? AssignmentId { get; set; }
        [Range(1, int.MaxValue, ErrorMessage = "Client is required")]
        public int ClientId { get; set; }
        [Range(1, int.MaxValue, ErrorMessage = "Customer is required")]
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        [Required(ErrorMessage = "Invoice number is required")]
        public string InvoiceNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Amount and Balance are separate carried values; DueDate is not derived here from
        /// InvoiceDate or TermId.
        /// </summary>
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
        public int? TermId { get; set; }
        public string TermName { get; set; }
        public string PONumber { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>
    /// Small lookup item with ids and display names only.
    /// </summary>
    public class InvoiceLookup
    {
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public string ClientName { get; set; }
        public string CustomerName { get; set; }
    }

    public class InvoiceSearchForCashModel
    {
        public int InvoiceId { get; set; }
    }

    public class InvoiceSearchModel
    {
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Amount, Paid and Balance are three carried values; the type does not compute Balance
        /// from the other two.
        /// </summary>
        public decimal Amount { get; set; }
        public decimal Paid { get; set; }
        public decimal Balance { get; set; }
    }

    /// <summary>
    /// No attributes apply: ClientId is a plain int, CustomerId is nullable and InvoiceNo is a free
    /// string.
    /// </summary>
    public class InvoiceEligibilityModel
    {
        public int ClientId { get; set; }
        public int? CustomerId { get; set; }
        public string InvoiceNo { get; set; }
    }

    public class InvoiceEligibilityListModel
    {
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public string CustomerName { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
        /// <summary>
        /// AgeDays and IsEligible are supplied with the row; no rule here ties IsEligible to
        /// AgeDays.
        /// </summary>
        public int AgeDays { get; set; }
        public bool IsEligible { get; set; }
    }

    /// <summary>
    /// Only TermName is validated; Days has no range, and DiscountPercent and DiscountDays are
    /// nullable, so a term can carry no discount.
    /// </summary>
    public class TermsModel
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "Term name is required")]
        public string TermName { get; set; }
        public int Days { get; set; }
        public decimal? DiscountPercent { get; set; }
        public int? DiscountDays { get; set; }
        public bool IsActive { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>
    /// Invoice row with a term id, term name and discount percent next to the invoice amounts.
    /// </summary>
    public class TermChangeListModel
    {
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
        public int? TermId { get; set; }
        public string TermName { get; set; }
        public decimal? DiscountPercent { get; set; }
    }
}
