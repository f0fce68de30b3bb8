/*
 * Reference-data models for the maintenance screens: codes with descriptions, countries and
 * states, industries, sources, business contacts, the company's system settings, eligibility rules
 * and customer maintenance values. Five code types inherit RefCodeModel unchanged, so they share
 * its Id, required Code, Description and IsActive. Data-annotation attributes declare the
 * validation: [Required] rejects a null, empty or whitespace-only string, and [Range(1,
 * int.MaxValue)] rejects 0 or a negative value, which is what an unset int holds. IsActive starts
 * true on every model that has it, so a new record is active unless set otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    /// <summary>
    /// A reference code with its description (credit, charge-back, ineligible, non-factored and loan types).
    /// </summary>
    public class RefCodeModel
    {
        /// <summary>
        /// Id stays 0 on a new record; no attribute checks it.
        /// </summary>
        public int Id { get; set; }
        [Required]
        public string Code { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class CreditCodeModel : RefCodeModel { }

    public class ChargeBackCodeModel : RefCodeModel { }

    public class IneligibleCodeModel : RefCodeModel { }

    public class NonFactoredModel : RefCodeModel { }

    public class LoanTypeModel : RefCodeModel { }

    public class CountryModel
    {
        public int Id { get; set; }
        [Required]
        public string Code { get; set; }
        [Required]
        public string Name { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class StateModel
    {
        public int Id { get; set; }
        [Required]
        public string Code { get; set; }
        [Required]
        public string Name { get; set; }
        /// <summary>
        /// CountryId has no Range check, so a state with CountryId 0 still passes validation;
        /// CountryName carries no attribute.
        /// </summary>
        public int CountryId { get; set; }
        public string CountryName { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class IndustryModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Code is optional here, unlike in RefCodeModel, CountryModel and StateModel; only Name is
        /// required.
        /// </summary>
        public string Code { get; set; }
        [Required]
        public string Name { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class SourceModel
    {
        public int Id { get; set; }
        [Required]
        public string Name { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class BDOModel
    {
        public int Id { get; set; }
        [Required]
        public string Name { get; set; }
        public int SourceId { get; set; }
        public string SourceName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class ShippingCarrierModel
    {
        public int Id { get; set; }
        public string Code { get; set; }
        [Required]
        public string Name { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class UnderWriterModel
    {
        public int Id { get; set; }
        [Required]
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class AccountExecutiveModel
    {
        public int Id { get; set; }
        [Required]
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public bool IsActive { get; set; } = true;
    }

    /// <summary>
    /// No attributes and no IsActive flag, unlike the other reference models.
    /// </summary>
    public class CompanyTypeModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class SystemMaintenanceModel
    {
        public int Id { get; set; }
        [Required]
        public string CompanyName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        /// <summary>
        /// StateId and CountryId are ints without range checks, so 0 passes validation, unlike the
        /// ids of EligibilityCriteriaModel.
        /// </summary>
        public int StateId { get; set; }
        public string Zip { get; set; }
        public int CountryId { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public decimal PrimeRate { get; set; }
        /// <summary>
        /// Nullable, so a settings record can have no processing date; PrimeRate is a decimal with
        /// no range limit.
        /// </summary>
        public DateTime? ProcessingDate { get; set; }
        public int UserId { get; set; }
    }

    public class SystemMaintenanceLookupModel
    {
        public IEnumerable<BaseLookup> StateLookup { get; set; }
        public IEnumerable<BaseLookup> CountryLookup { get; set; }
    }

    /// <summary>
    /// Eligibility rules of one client (Type 1) or participant (Type 2).
    /// </summary>
    public class EligibilityCriteriaModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Type and ReferenceId must be 1 or more, so a model whose values were never set (both 0)
        /// fails validation; Type decides whether ReferenceId names a client or a participant.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int Type { get; set; }
        [Range(1, int.MaxValue)]
        public int ReferenceId { get; set; }
        public int PastDueDays { get; set; }
        /// <summary>
        /// The percent values and PastDueDays carry no range checks, so validation accepts
        /// negatives and values over 100.
        /// </summary>
        public decimal CrossAgePercent { get; set; }
        public decimal ConcentrationPercent { get; set; }
        public bool ContraIneligible { get; set; }
        public bool ForeignIneligible { get; set; }
        public bool GovernmentIneligible { get; set; }
        public bool AffiliateIneligible { get; set; }
    }

    /// <summary>
    /// A customer reference value of one maintenance type (customer type, credit line type, customer status).
    /// </summary>
    public class CustomerMaintenanceModel
    {
        public int Id { get; set; }
        /// <summary>
        /// TypeId must be 1 or more, so an unset type (0) fails validation.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int TypeId { get; set; }
        [Required]
        public string Description { get; set; }
        public bool IsActive { get; set; } = true;
    }
}
