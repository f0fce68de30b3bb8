/*
 * Carries approval data between layers as plain property bags with no behaviour. The three phase
 * models build on one another by inheritance, so each later stage holds every field of the earlier
 * ones plus its own approver, date and comment. The update requests share one shape: a list of Ids
 * with a user, a decision flag and a comment, so one request acts on many records at once. The
 * empty subclasses only give that shape separate type names.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ApprovalPhaseIModel
    {
        public int Id { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        public string SubLoanNames { get; set; }
        public decimal TotalCreditLimit { get; set; }
        /// <summary>
        /// Nullable, so a record without a creation date reads as null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? CreatedDate { get; set; }
    }

    /// <summary>
    /// Adds the first-phase sign-off to the base row, so a FinalApprovalModel can also be used
    /// wherever this type or ApprovalPhaseIModel is expected.
    /// </summary>
    public class ApprovalPhaseIIModel : ApprovalPhaseIModel
    {
        public string PhaseIApprovedBy { get; set; }
        public DateTime? PhaseIApprovedDate { get; set; }
        public string PhaseIComment { get; set; }
    }

    public class FinalApprovalModel : ApprovalPhaseIIModel
    {
        public string PhaseIIApprovedBy { get; set; }
        public DateTime? PhaseIIApprovedDate { get; set; }
        public string PhaseIIComment { get; set; }
    }

    public class OtherApprovalUpdateModel
    {
        /// <summary>
        /// Holds every record id one request covers. Approving three rows sends Ids = [4, 7, 9]
        /// with one IsApprove and one Comment shared by all three.
        /// </summary>
        public List<int> Ids { get; set; }
        public int UserId { get; set; }
        public bool IsApprove { get; set; }
        public string Comment { get; set; }
    }

    public class TermsChangeUpdateModel : OtherApprovalUpdateModel
    {
    }

    public class ChargeBackApproveDeleteModel : OtherApprovalUpdateModel
    {
    }

    public class TermChangeApprovalListModel
    {
        public int Id { get; set; }
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public string ClientName { get; set; }
        public string CustomerName { get; set; }
        public decimal InvoiceAmount { get; set; }
        public string OldTerms { get; set; }
        public string NewTerms { get; set; }
        public string RequestedBy { get; set; }
        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue, unlike the nullable dates in
        /// the phase models.
        /// </summary>
        public DateTime RequestDate { get; set; }
        public string Comment { get; set; }
    }

    public class ClientTransferListModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string FromSubLoanName { get; set; }
        public string ToSubLoanName { get; set; }
        public decimal Amount { get; set; }
        public DateTime TransferDate { get; set; }
        public string RequestedBy { get; set; }
        public string Comment { get; set; }
    }

    public class ParticipantApprovalModel
    {
        public int Id { get; set; }
        public string FromParticipantName { get; set; }
        public string ToParticipantName { get; set; }
        public string ClientName { get; set; }
        public string SubLoanName { get; set; }
        public decimal Amount { get; set; }
        public DateTime TransferDate { get; set; }
        public string RequestedBy { get; set; }
        public string Comment { get; set; }
    }

    public class ChargeBackApprovalOverallListModel
    {
        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        /// <summary>
        /// A plain int. GlobalEnums.ChargeBackType defines 1 as Customer and 2 as Client, so
        /// casting the value to that enum lets GetDescription give its display text.
        /// </summary>
        public int ChargeBackType { get; set; }
        public int ChargeBackCount { get; set; }
        public decimal TotalAmount { get; set; }
    }

    public class ChargeBackApprovalListModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string CustomerName { get; set; }
        public string InvoiceNo { get; set; }
        public string ReasonCode { get; set; }
        public int ChargeBackType { get; set; }
        public decimal Amount { get; set; }
        public DateTime ChargeBackDate { get; set; }
        public string RequestedBy { get; set; }
        public string Comment { get; set; }
    }

    public class InEligibleSetAsideModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        /// <summary>
        /// Nullable while ClientId is not, so a set-aside can name a client with no customer.
        /// </summary>
        public int? CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Both ends of the range are nullable, and nothing here checks that EffectiveDate comes
        /// before ExpiryDate.
        /// </summary>
        public DateTime? EffectiveDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public int UserId { get; set; }
    }
}
