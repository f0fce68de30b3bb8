/*
 * Declares the participant types: the participant record with its contacts, its setup variant,
 * list and status rows across clients and sub-loans, maintenance entries with their lookups, and
 * participant interest statements. Setup and statement types extend the plain participant and loan
 * interest types, so they inherit those fields and validation attributes, and the participant
 * interest search keeps the Required date checks of InterestStatementSearchModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    /// <summary>
    /// Contacts nest under the participant; only ParticipantName is Required, and Status and
    /// IsActive are separate fields with no rule linking them.
    /// </summary>
    public class ParticipantModel
    {
        public int Id { get; set; }
        public string ParticipantNo { get; set; }
        [Required]
        public string ParticipantName { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Status { get; set; }
        public bool IsActive { get; set; }
        public List<ParticipantContactModel> Contacts { get; set; }
    }

    /// <summary>
    /// Adds UserId; ParticipantName stays Required through inheritance.
    /// </summary>
    public class ParticipantSetupModel : ParticipantModel
    {
        public int UserId { get; set; }
    }

    public class ParticipantContactModel
    {
        public int Id { get; set; }
        public int ParticipantId { get; set; }
        [Required]
        public string ContactName { get; set; }
        public string Title { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// EmailAddress checks the format only when a value is given, so a null Email passes; the
        /// participant-level Email has no such attribute.
        /// </summary>
        [EmailAddress]
        public string Email { get; set; }
    }

    /// <summary>
    /// Row pairing a participant with one sub-loan; the client and sub-loan ids are nullable, so a
    /// row can carry a participant without them.
    /// </summary>
    public class ParticipantListModel
    {
        public int ParticipantId { get; set; }
        public string ParticipantNo { get; set; }
        public string ParticipantName { get; set; }
        public string Status { get; set; }
        public int? ParticipantSubLoanId { get; set; }
        public int? ClientId { get; set; }
        public string ClientName { get; set; }
        public int? SubLoanId { get; set; }
        public string SubLoanNo { get; set; }
        public string SubLoanName { get; set; }
        public int? LoanTypeId { get; set; }
        public string LoanTypeName { get; set; }
        /// <summary>
        /// ParticipationPercent, LoanBalance and ParticipantBalance are carried values; the type
        /// does not compute ParticipantBalance from the other two.
        /// </summary>
        public decimal ParticipationPercent { get; set; }
        public decimal LoanBalance { get; set; }
        public decimal ParticipantBalance { get; set; }
    }

    public class ParticipantInformationModel : ParticipantListModel
    {
        public decimal CreditLimit { get; set; }
        public decimal ParticipationAmount { get; set; }
    }

    public class ParticipantStatusLiteModel
    {
        public int ParticipantId { get; set; }
        public string ParticipantName { get; set; }
        public string Status { get; set; }
        public int ClientCount { get; set; }
        public int SubLoanCount { get; set; }
        public decimal ParticipationAmount { get; set; }
        public decimal ParticipantBalance { get; set; }
    }

    /// <summary>
    /// Status for one participant and client, with its per-sub-loan rows nested in SubLoans.
    /// </summary>
    public class ParticipantStatusSetupModel
    {
        public int ParticipantId { get; set; }
        public int ClientId { get; set; }
        public decimal LoanBalance { get; set; }
        public decimal ParticipantBalance { get; set; }
        public List<ParticipantListModel> SubLoans { get; set; }
    }

    public class ParticipantMaintenanceModel
    {
        public int Id { get; set; }
        /// <summary>
        /// ParticipantId, SubLoanId and AdjustmentTypeId must each be at least 1, while ClientId
        /// has no check, so 0 passes; unlike in ClientMaintenanceModel, the adjustment type is
        /// required here.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int ParticipantId { get; set; }
        public int ClientId { get; set; }
        [Range(1, int.MaxValue)]
        public int SubLoanId { get; set; }
        [Range(1, int.MaxValue)]
        public int AdjustmentTypeId { get; set; }
        public int? FeeTypeId { get; set; }
        public decimal Amount { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public string Comment { get; set; }
        public int UserId { get; set; }
    }

    public class ParticipantMaintenanceLookupModel
    {
        /// <summary>
        /// Lookups typed as BaseLookupInt, where the client maintenance lookups use BaseLookup.
        /// </summary>
        public IEnumerable<BaseLookupInt> ParticipantLookup { get; set; }
        public IEnumerable<BaseLookupInt> AdjustmentTypeLookup { get; set; }
    }

    public class ParticipantSubLoanNameModel
    {
        public string ParticipantNo { get; set; }
        public string ParticipantName { get; set; }
        public string SubLoanNo { get; set; }
        public string SubLoanName { get; set; }
        public decimal ParticipationPercent { get; set; }
    }

    /// <summary>
    /// Inherits ClientId, SubLoanId, the Required FromDate and ToDate and reportType, adding an
    /// unchecked ParticipantId.
    /// </summary>
    public class ParticipantInterestStatementSearchModel : InterestStatementSearchModel
    {
        public int ParticipantId { get; set; }
    }

    /// <summary>
    /// Extends the loan interest statement with participant fields; ParticipantInterest is a
    /// carried value, not computed here from ParticipationPercent.
    /// </summary>
    public class ParticipantInterestStatementModel : InterestStatementModel
    {
        public int ParticipantId { get; set; }
        public string ParticipantName { get; set; }
        public decimal ParticipationPercent { get; set; }
        public decimal ParticipantInterest { get; set; }
    }
}
