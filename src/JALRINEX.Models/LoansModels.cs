/*
 * Declares the loan-side data types: client and sub-loan listings, interest statements, client
 * maintenance entries and their lookups, client status summaries with ineligible invoice detail,
 * the contingent liability queue and its approval request, and sub-loan setup. Input types rely on
 * DataAnnotations attributes, so Range and Required checks run wherever the framework validates
 * the bound model, while row and summary types carry values filled elsewhere. Nested lists link
 * summaries to their detail rows, such as sub-loans under a combined client status and invoices
 * under an ineligible summary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    /// <summary>
    /// Pairs one client with one sub-loan in each instance; the nullable ids allow a row with no
    /// loan type, client type or account executive.
    /// </summary>
    public class ClientListModel
    {
        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        public int SubLoanId { get; set; }
        public string SubLoanNo { get; set; }
        public string SubLoanName { get; set; }
        public int? LoanTypeId { get; set; }
        public string LoanTypeName { get; set; }
        public int? ClientTypeId { get; set; }
        public string ClientTypeName { get; set; }
        public int? AccountExecutiveId { get; set; }
        public string AccountExecutiveName { get; set; }
        public decimal CreditLimit { get; set; }
        public decimal LoanBalance { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// Aggregate per loan type; LoanTypeId is nullable, so a group can carry a null type id.
    /// </summary>
    public class ClientListDataModel
    {
        public int? LoanTypeId { get; set; }
        public string LoanTypeName { get; set; }
        public int ClientCount { get; set; }
        public int SubLoanCount { get; set; }
        public decimal CreditLimit { get; set; }
        public decimal LoanBalance { get; set; }
    }

    public class InterestStatementSearchModel
    {
        /// <summary>
        /// ClientId and SubLoanId carry no Range check, so 0 passes validation here, unlike in
        /// ClientMaintenanceModel.
        /// </summary>
        public int ClientId { get; set; }
        public int SubLoanId { get; set; }
        /// <summary>
        /// Required on a nullable DateTime rejects a missing date; on a plain DateTime it could
        /// never fail, because an omitted value would already be DateTime.MinValue.
        /// </summary>
        [Required]
        public DateTime? FromDate { get; set; }
        [Required]
        public DateTime? ToDate { get; set; }
        public string reportType { get; set; }
    }

    /// <summary>
    /// InterestAmount, MinimumInterestFee and InterestDue are separate carried values; this type
    /// does not compute InterestDue from the others.
    /// </summary>
    public class InterestStatementModel
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int SubLoanId { get; set; }
        public string SubLoanNo { get; set; }
        public string SubLoanName { get; set; }
        public decimal InterestRate { get; set; }
        public decimal LoanBalance { get; set; }
        public decimal InterestAmount { get; set; }
        public decimal MinimumInterestFee { get; set; }
        public decimal InterestDue { get; set; }
    }

    public class ClientMaintenanceModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Range(1, int.MaxValue) rejects the default 0, so a request that omits ClientId or
        /// SubLoanId fails validation: ClientId = 0 fails, 1 passes.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int ClientId { get; set; }
        [Range(1, int.MaxValue)]
        public int SubLoanId { get; set; }
        /// <summary>
        /// CustomerId, AdjustmentTypeId and FeeTypeId are nullable and unchecked; Amount has no
        /// range, so zero and negative amounts pass validation.
        /// </summary>
        public int? CustomerId { get; set; }
        public int? AdjustmentTypeId { get; set; }
        public int? FeeTypeId { get; set; }
        public decimal Amount { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public string Comment { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// The contingent liability fields share this model with the adjustment fields; all are
        /// optional, and no attribute ties them to each other or to ContingentAction.
        /// </summary>
        public int? ContingentId { get; set; }
        public string ContingentAction { get; set; }
        public int? LiabilityTypeId { get; set; }
        public string Beneficiary { get; set; }
        public string ControlNumber { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public decimal? LiabilityAmount { get; set; }
        public decimal? TotalFee { get; set; }
    }

    public class ClientMaintenanceLookupModel
    {
        /// <summary>
        /// Lookup lists typed as IEnumerable&lt;BaseLookup&gt;; ParticipantMaintenanceLookupModel
        /// uses BaseLookupInt instead.
        /// </summary>
        public IEnumerable<BaseLookup> ClientLookup { get; set; }
        public IEnumerable<BaseLookup> AdjustmentTypeLookup { get; set; }
        public IEnumerable<BaseLookup> LiabilityTypeLookup { get; set; }
    }

    /// <summary>
    /// Per sub-loan position; Collateral, Ineligible, LoanBalance and Availability are carried
    /// values, not calculated here.
    /// </summary>
    public class ClientStatusInventoryModel
    {
        public int SubLoanId { get; set; }
        public string SubLoanNo { get; set; }
        public string SubLoanName { get; set; }
        public int? LoanTypeId { get; set; }
        public string LoanTypeName { get; set; }
        public decimal CreditLimit { get; set; }
        public decimal AdvanceRate { get; set; }
        public decimal Collateral { get; set; }
        public decimal Ineligible { get; set; }
        public decimal LoanBalance { get; set; }
        public decimal Availability { get; set; }
    }

    public class ClientStatusARModel
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public decimal TotalAR { get; set; }
        /// <summary>
        /// The aging buckets Current, Days31To60, Days61To90 and Over90 sit beside TotalAR; the
        /// type does not enforce that they add up to it.
        /// </summary>
        public decimal Current { get; set; }
        public decimal Days31To60 { get; set; }
        public decimal Days61To90 { get; set; }
        public decimal Over90 { get; set; }
        public decimal Ineligible { get; set; }
        public decimal EligibleAR { get; set; }
        public decimal LoanBalance { get; set; }
        public decimal Availability { get; set; }
    }

    /// <summary>
    /// Client-level totals with the per-sub-loan rows nested in SubLoans; with no initializer, the
    /// list is null until assigned.
    /// </summary>
    public class ClientStatusCombinedModel
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public decimal Collateral { get; set; }
        public decimal Ineligible { get; set; }
        public decimal LoanBalance { get; set; }
        public decimal Availability { get; set; }
        /// <summary>
        /// ContingentLiability and NetAvailability sit next to Availability as separate carried
        /// values.
        /// </summary>
        public decimal ContingentLiability { get; set; }
        public decimal NetAvailability { get; set; }
        public List<ClientStatusInventoryModel> SubLoans { get; set; }
    }

    /// <summary>
    /// Ineligible summary for one client: Over90, MarkedIneligible and TotalIneligible are carried
    /// totals, and Invoices holds the invoice rows; the list is null until assigned.
    /// </summary>
    public class DetailIneligibleModel
    {
        public int ClientId { get; set; }
        public decimal Over90 { get; set; }
        public decimal MarkedIneligible { get; set; }
        public decimal TotalIneligible { get; set; }
        public List<IneligibleInvoiceDetailModel> Invoices { get; set; }
    }

    public class IneligibleInvoiceDetailModel
    {
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public string CustomerName { get; set; }
        public DateTime InvoiceDate { get; set; }
        /// <summary>
        /// DaysOld and Reason are supplied per invoice; nothing here derives DaysOld from
        /// InvoiceDate.
        /// </summary>
        public int DaysOld { get; set; }
        public decimal Balance { get; set; }
        public string Reason { get; set; }
    }

    /// <summary>
    /// Queue row derived from SearchDetail and wrapped by ContingentLiabilityQueueResponseModel for
    /// the grid.
    /// </summary>
    public class ContingentLiabilityQueueModel : SearchDetail
    {
        public int Id { get; set; }
        public int MaintenanceId { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int SubLoanId { get; set; }
        public string SubLoanName { get; set; }
        public int? LiabilityTypeId { get; set; }
        public string LiabilityType { get; set; }
        public string Beneficiary { get; set; }
        public string ControlNumber { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        /// <summary>
        /// LiabilityAmount and TotalFee are nullable here as in ClientMaintenanceModel, so a row
        /// can lack either.
        /// </summary>
        public decimal? LiabilityAmount { get; set; }
        public decimal? TotalFee { get; set; }
        public string Status { get; set; }
        public string CreatedByName { get; set; }
    }

    public class ContingentLiabilityQueueResponseModel
    {
        public int Draw { get; set; }
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        public IList<ContingentLiabilityQueueModel> data { get; set; }
    }

    /// <summary>
    /// One IsApproved value and one Comment cover all ids in Ids; the list has no Required
    /// attribute, so a null or empty list passes validation.
    /// </summary>
    public class ContingentLiabilityApprovalModel
    {
        public List<int> Ids { get; set; }
        public int UserId { get; set; }
        public bool IsApproved { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// ClientId must be at least 1, and Required on SubLoanNo and SubLoanName rejects null and, by
    /// default, empty or whitespace-only strings.
    /// </summary>
    public class SubLoanSetupModel
    {
        public int Id { get; set; }
        [Range(1, int.MaxValue)]
        public int ClientId { get; set; }
        [Required]
        public string SubLoanNo { get; set; }
        [Required]
        public string SubLoanName { get; set; }
        public int? LoanTypeId { get; set; }
        /// <summary>
        /// Limit, rates and minimum fee are decimals with no range attributes, so any value,
        /// including zero or negative, passes validation.
        /// </summary>
        public bool IsMasterLoan { get; set; }
        public decimal CreditLimit { get; set; }
        public decimal AdvanceRate { get; set; }
        public decimal InterestRate { get; set; }
        public int? InterestRateTypeId { get; set; }
        public decimal MinimumInterestFee { get; set; }
        public int? MinimumInterestFeeTypeId { get; set; }
        public int? SettlementTypeId { get; set; }
        /// <summary>
        /// StartDate and MaturityDate are nullable and unchecked, with no rule that one precedes
        /// the other.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? MaturityDate { get; set; }
        public string Status { get; set; }
        public int UserId { get; set; }
    }

    public class SubLoanSetupDateLookupModel
    {
        public IEnumerable<BaseLookup> SettlementTypeLookup { get; set; }
        public IEnumerable<BaseLookup> SettlementDayLookup { get; set; }
    }

    public class SubLoanSetupDateModel
    {
        [Range(1, int.MaxValue)]
        public int SettlementTypeId { get; set; }
        /// <summary>
        /// Range(1, 31) checks the number alone: 1 and 31 pass, 0 and 32 fail; SettlementTypeId
        /// must likewise be 1 or more.
        /// </summary>
        [Range(1, 31)]
        public int SettlementDay { get; set; }
    }
}
