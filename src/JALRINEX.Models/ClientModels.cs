/*
 * Holds client setup data as property bags: the client record, corporate details with trade
 * styles, contacts, owners, bank relationships, documents, notes and pricing. Most editing models
 * pair a record Id with the owning ClientId and end in a UserId. The list and lite models swap ids
 * for display names and dates. Optional references to other records are nullable ints, so an unset
 * choice is null rather than 0. Uploaded files travel inline as a FileName with a byte array.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ClientDetailModel
    {
        public int Id { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        /// <summary>
        /// The lookup references from here to ClientTypeId are nullable, so any of them may be left
        /// unset.
        /// </summary>
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public int? CountryId { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public int? IndustryId { get; set; }
        public int? SourceId { get; set; }
        public int? BDOId { get; set; }
        public int? AccountExecutiveId { get; set; }
        public int? UnderWriterId { get; set; }
        public int? ClientTypeId { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Named in the negative, while ClientContactModel uses IsEmail. Carrying a value between
        /// the two therefore needs a negation.
        /// </summary>
        public bool IsNotEmail { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>
    /// Holds only the client id and the IsNotEmail flag, so that flag can be sent without a full
    /// ClientDetailModel.
    /// </summary>
    public class ClientIsEmailModel
    {
        public int ClientId { get; set; }
        public bool IsNotEmail { get; set; }
    }

    public class ClientInformationModel
    {
        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Status { get; set; }
        public decimal CreditLimit { get; set; }
        public decimal OpenBalance { get; set; }
    }

    public class MasterClientSetupModel
    {
        public int Id { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        public int? ClientTypeId { get; set; }
        public int? VerificationId { get; set; }
        /// <summary>
        /// A plain decimal, so an unset set-aside reads as 0. Its reason is a separate free-text
        /// field.
        /// </summary>
        public decimal IneligibleSetAside { get; set; }
        public string IneligibleSetAsideReason { get; set; }
        public string Status { get; set; }
        public int UserId { get; set; }
    }

    public class CorporateInfoModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int? CompanyTypeId { get; set; }
        public int? StateOfIncorporationId { get; set; }
        public DateTime? IncorporationDate { get; set; }
        public string FederalTaxId { get; set; }
        public string DunsNo { get; set; }
        /// <summary>
        /// A string rather than a date, so its format is not checked here.
        /// </summary>
        public string FiscalYearEnd { get; set; }
        public int? YearsInBusiness { get; set; }
        /// <summary>
        /// Each TradeStyleModel carries a CorporateInfoId pointing back to its parent, so the list
        /// entries and the parent Id have to agree.
        /// </summary>
        public List<TradeStyleModel> TradeStyles { get; set; }
        public int UserId { get; set; }
    }

    public class TradeStyleModel
    {
        public int Id { get; set; }
        public int CorporateInfoId { get; set; }
        public string TradeStyleName { get; set; }
    }

    public class ClientContactModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Title { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Three independent flags; setting one does not change the others.
        /// </summary>
        public bool IsEmail { get; set; }
        public bool IsCreditEmail { get; set; }
        public bool IsOnlineAccess { get; set; }
        public int UserId { get; set; }
    }

    public class ClientContactSetupModel
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public bool IsNotEmail { get; set; }
        /// <summary>
        /// Holds the whole contact list for one client beside the client-level IsNotEmail flag, so
        /// both travel in one object.
        /// </summary>
        public List<ClientContactModel> ClientContacts { get; set; }
    }

    public class ContactEmailSetupModel
    {
        public int Id { get; set; }
        public bool IsSelected { get; set; }
    }

    public class OwnerInfoModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        /// <summary>
        /// Nullable, so an owner need not be linked to a client contact.
        /// </summary>
        public int? ClientContactId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// SuffixId and Suffix carry the same choice as an id and as text, and nothing here keeps
        /// them in step.
        /// </summary>
        public int? SuffixId { get; set; }
        public string Suffix { get; set; }
        public string SSN { get; set; }
        /// <summary>
        /// Nothing here bounds the value, so 150 or -5 is accepted as readily as 25.5.
        /// </summary>
        public decimal OwnershipPercent { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// The whole file sits in memory with the rest of the record, so a 5 MB upload makes the
        /// model at least 5 MB.
        /// </summary>
        public byte[] FileData { get; set; }
        public int UserId { get; set; }
    }

    public class BankRelationshipModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Both are plain ints. DocumentModel and NotesHistoryModel use the same pair of a type id
        /// and a type value.
        /// </summary>
        public int BankRelationshipTypeId { get; set; }
        public int BankRelationshipTypeValue { get; set; }
        public string BankName { get; set; }
        public string AccountName { get; set; }
        public string AccountNo { get; set; }
        public string RoutingNo { get; set; }
        public string AccountType { get; set; }
        public string ContactName { get; set; }
        public string Phone { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public bool IsApproved { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>
    /// A read-side subset: the bank details plus approval status, approver name and date, without
    /// the contact and address fields.
    /// </summary>
    public class BankRelationShipLiteModel
    {
        public int Id { get; set; }
        public string BankName { get; set; }
        public string AccountName { get; set; }
        public string AccountNo { get; set; }
        public string RoutingNo { get; set; }
        public string AccountType { get; set; }
        public bool IsApproved { get; set; }
        public string Status { get; set; }
        public string ApprovedByName { get; set; }
        public DateTime? ApprovedDate { get; set; }
    }

    public class DocumentModel
    {
        public int Id { get; set; }
        public int DocumentTypeId { get; set; }
        public int DocumentTypeValue { get; set; }
        public string DocumentName { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// The same inline upload as OwnerInfoModel. DocumentLiteModel keeps only FileName and
        /// FileData.
        /// </summary>
        public byte[] FileData { get; set; }
        public int UserId { get; set; }
    }

    public class DocumentGridModel
    {
        public int Id { get; set; }
        public string DocumentName { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public string CreatedByName { get; set; }
        /// <summary>
        /// Not nullable, so a missing date reads as DateTime.MinValue.
        /// </summary>
        public DateTime CreatedDate { get; set; }
    }

    public class DocumentLiteModel
    {
        public string FileName { get; set; }
        public byte[] FileData { get; set; }
    }

    public class NotesHistoryModel
    {
        public int Id { get; set; }
        public int TypeId { get; set; }
        public int TypeValue { get; set; }
        public string Notes { get; set; }
        public int UserId { get; set; }
    }

    public class NotesHistoryListModel
    {
        public int Id { get; set; }
        public string Notes { get; set; }
        public string CreatedByName { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class ClientPricingModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        /// <summary>
        /// Each rate or fee is a nullable type id beside a non-nullable decimal. The lists in
        /// PricingLookupModel follow the same names, so InterestRateTypeId is chosen from
        /// InterestRateType.
        /// </summary>
        public int? InterestRateTypeId { get; set; }
        public decimal InterestRate { get; set; }
        public int? InterestCalcDaysId { get; set; }
        public int? CollectionDaysTypeId { get; set; }
        public int CollectionDays { get; set; }
        public int? CollectedFundsRateTypeId { get; set; }
        public decimal CollectedFundsRate { get; set; }
        public int? MinInterestFeeTypeId { get; set; }
        public decimal MinInterestFee { get; set; }
        public int? MinCollateralMngmtFeeTypeId { get; set; }
        public decimal MinCollateralMngmtFee { get; set; }
        /// <summary>
        /// FactoringFee alone has no type id beside it.
        /// </summary>
        public decimal FactoringFee { get; set; }
        public int UserId { get; set; }
    }

    public class PricingLookupModel
    {
        /// <summary>
        /// BaseLookup.value is a string while the matching ids in ClientPricingModel are int?, so a
        /// selection has to be converted between the two.
        /// </summary>
        public IEnumerable<BaseLookup> InterestRateType { get; set; }
        public IEnumerable<BaseLookup> InterestCalcDays { get; set; }
        public IEnumerable<BaseLookup> CollectionDaysType { get; set; }
        public IEnumerable<BaseLookup> CollectedFundsRateType { get; set; }
        public IEnumerable<BaseLookup> MinInterestFeeType { get; set; }
        public IEnumerable<BaseLookup> MinCollateralMngmtFeeType { get; set; }
    }
}
