/*
 * Shapes customer data for the master customer screens. It covers the customer record and its edit
 * view, contacts, names and addresses, notes, credit details, client relationships, balances, the
 * customer queue and merges. Search models inherit paging from GridServerProcessingModel and list
 * rows inherit SearchDetail. Each response model pairs a page of rows with its Draw value and
 * record counts. DataAnnotations attributes mark the few fields that validation checks: the
 * required names and the contact email format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class CustomerDetailModel
    {
        public int Id { get; set; }
        public string CustomerNo { get; set; }
        /// <summary>
        /// When the model is validated, Required rejects null, empty and whitespace-only names. The
        /// other fields here carry no checks.
        /// </summary>
        [Required]
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public int? CountryId { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public string DBAName { get; set; }
        public int? CustomerTypeId { get; set; }
        public string CustomerType { get; set; }
        public decimal CreditLimit { get; set; }
        /// <summary>
        /// Defaults to true, so a new instance counts as active, including one built by a
        /// deserializer that omits the field.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public int ClientId { get; set; }
        /// <summary>
        /// Sits beside CustomerNo, so one record holds both numbers for the customer.
        /// </summary>
        public string ClientCustomerNo { get; set; }
        public int UserId { get; set; }
    }

    public class MasterCustomerEditModel : CustomerDetailModel
    {
        /// <summary>
        /// Adds the type choices and the customer's other names and addresses to the detail fields.
        /// DBANames reuses MasterCustomerNameAddressModel, whose IsDBA flag marks its entries.
        /// </summary>
        public IEnumerable<BaseLookupInt> CustomerTypeLookup { get; set; }
        public IEnumerable<MasterCustomerNameAddressModel> DBANames { get; set; }
    }

    public class CustomerLookup
    {
        /// <summary>
        /// The same text and value pair as BaseLookupInt, plus the customer number and name as
        /// separate fields.
        /// </summary>
        public int value { get; set; }
        public string text { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
    }

    public class CustomerInfoModel
    {
        public int CustomerId { get; set; }
        public int ClientId { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string ClientCustomerNo { get; set; }
        public int? CreditCodeId { get; set; }
        public decimal CreditLimit { get; set; }
        public int OpenInvoices { get; set; }
        public decimal Balance { get; set; }
        public DateTime? OldestInvoiceDate { get; set; }
    }

    public class OrderCustomerInformationModel : CustomerInfoModel
    {
        /// <summary>
        /// Both added amounts are plain values. Nothing here derives AvailableCredit from
        /// CreditLimit, Balance or PendingOrderAmount.
        /// </summary>
        public decimal PendingOrderAmount { get; set; }
        public decimal AvailableCredit { get; set; }
    }

    /// <summary>
    /// Every filter is nullable or a string, so any of them can be left out. Paging comes from the
    /// base class.
    /// </summary>
    public class MasterCustomerSearchModel : GridServerProcessingModel
    {
        public string CustomerName { get; set; }
        public string CustomerNo { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Phone { get; set; }
        public int? CustomerTypeId { get; set; }
        public int? ClientId { get; set; }
    }

    public class MasterCustomerListModel : SearchDetail
    {
        public int Id { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string CustomerType { get; set; }
        public decimal CreditLimit { get; set; }
        public int ClientCount { get; set; }
        public decimal Balance { get; set; }
    }

    /// <summary>
    /// Same four fields as GridResponseModel&lt;T&gt; in FundingModels, but declared separately, so
    /// a change to one shape is not picked up by the other.
    /// </summary>
    public class MasterCustomerListResponseModel
    {
        public int Draw { get; set; }
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        public IList<MasterCustomerListModel> data { get; set; }
    }

    public class MasterCustomerBalancesModel
    {
        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string ClientCustomerNo { get; set; }
        public int? CreditCodeId { get; set; }
        public decimal CreditLimit { get; set; }
        public int OpenInvoices { get; set; }
        /// <summary>
        /// Aging buckets beside the total Balance. This model does not check that the buckets add
        /// up to the total.
        /// </summary>
        public decimal Current { get; set; }
        public decimal Over30 { get; set; }
        public decimal Over60 { get; set; }
        public decimal Over90 { get; set; }
        public decimal Balance { get; set; }
    }

    public class BalanceScreenInvoiceViewModel
    {
        public int Id { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
        /// <summary>
        /// An int carried as given; nothing here computes it from InvoiceDate or DueDate.
        /// </summary>
        public int Age { get; set; }
    }

    /// <summary>
    /// Keyed by both ClientId and CustomerId, the same pair that sits beside CreditCodeId in
    /// MasterCustomerBalancesModel.
    /// </summary>
    public class CustomeClientCreditCodeUpdateModel
    {
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        /// <summary>
        /// Nullable, so a request can carry no credit code at all.
        /// </summary>
        public int? CreditCodeId { get; set; }
        public int UserId { get; set; }
    }

    public class MasterCustomerContactsModel
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        /// <summary>
        /// Only FirstName is required; LastName and the remaining fields may be null.
        /// </summary>
        [Required]
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Title { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public bool IsEmail { get; set; }
        public int UserId { get; set; }
    }

    public class CustomerContactModel
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        [Required]
        public string ContactName { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// EmailAddress checks the format only when a value is present. A null Email passes because
        /// the field is not also Required.
        /// </summary>
        [EmailAddress]
        public string Email { get; set; }
    }

    public class MasterCustomerCreditInformationModel
    {
        public int CustomerId { get; set; }
        /// <summary>
        /// CustomerLineTypeHistoryModel holds the same LineType and CreditLimit pair together with
        /// a ChangedDate.
        /// </summary>
        public string LineType { get; set; }
        public decimal CreditLimit { get; set; }
        public string DunsNo { get; set; }
        public string CreditRating { get; set; }
        public DateTime? CreditReviewDate { get; set; }
        public int UserId { get; set; }
    }

    public class CustomerLineTypeHistoryModel
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        public string LineType { get; set; }
        public decimal CreditLimit { get; set; }
        public DateTime ChangedDate { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>
    /// Used both as the rows of CustomerNameAddressResponseModel and as
    /// MasterCustomerEditModel.DBANames, which is why it inherits SearchDetail.
    /// </summary>
    public class MasterCustomerNameAddressModel : SearchDetail
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        /// <summary>
        /// Required, like CustomerName on the detail model, so an entry without a name fails
        /// validation.
        /// </summary>
        [Required]
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public int? CountryId { get; set; }
        public string Phone { get; set; }
        public bool IsDBA { get; set; }
        public int UserId { get; set; }
    }

    public class CustomerNameandAddressRequestModel : GridServerProcessingModel
    {
        public int CustomerId { get; set; }
    }

    public class CustomerNameAddressResponseModel
    {
        public int Draw { get; set; }
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        public IList<MasterCustomerNameAddressModel> data { get; set; }
    }

    public class MasterCustomerNotesModel
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        [Required]
        public string Notes { get; set; }
        public DateTime CreatedDate { get; set; }
        public int UserId { get; set; }
    }

    public class CustomerClientSearchModel : GridServerProcessingModel
    {
        public int? ClientId { get; set; }
        public int? CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        /// <summary>
        /// A lower-case bool flag carried with the filters. It is false when left out.
        /// </summary>
        public bool getLookUps { get; set; }
    }

    public class CustomerClientListModel : SearchDetail
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public string ClientName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string ClientCustomerNo { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public decimal CreditLimit { get; set; }
        public decimal Balance { get; set; }
    }

    public class CustomerClientListResponseModel
    {
        public int Draw { get; set; }
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        public IList<CustomerClientListModel> data { get; set; }
    }

    public class CustomerClientRelationshipModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string ClientCustomerNo { get; set; }
        /// <summary>
        /// The Billing fields sit on the relationship, apart from the address fields of the master
        /// customer record.
        /// </summary>
        public string BillingAddress1 { get; set; }
        public string BillingAddress2 { get; set; }
        public string BillingCity { get; set; }
        public int? BillingStateId { get; set; }
        public string BillingZip { get; set; }
        public string BillingPhone { get; set; }
        public string BillingEmail { get; set; }
        public decimal CreditLimit { get; set; }
        public int? CreditCodeId { get; set; }
        public string CreditInsuranceCarrier { get; set; }
        /// <summary>
        /// A plain decimal beside the carrier name, so a relationship with no carrier still has a
        /// limit of 0 rather than null.
        /// </summary>
        public decimal CreditInsuranceLimit { get; set; }
        public int UserId { get; set; }
    }

    public class MasterCustomerLiteModel
    {
        public int Id { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string Phone { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
    }

    public class CustomerQueueModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        /// <summary>
        /// OrderId and CustomerId are nullable while ClientId is a plain int, so an entry may lack
        /// an order or a customer but has a client id, 0 if unset.
        /// </summary>
        public int? OrderId { get; set; }
        public string ClientName { get; set; }
        public int? CustomerId { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public int? CountryId { get; set; }
        public string Phone { get; set; }
        public string Status { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int UserId { get; set; }
    }

    public class CustomerQueueDeleteModel
    {
        /// <summary>
        /// The same Ids and UserId pair as DeleteBaseModel, declared separately.
        /// </summary>
        public List<int> Ids { get; set; }
        public int UserId { get; set; }
    }

    public class CustomerMergeModel
    {
        public int CustomerId { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public int? StateId { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// The counts and balance are carried as given for the customer named by CustomerId.
        /// </summary>
        public int ClientCount { get; set; }
        public int InvoiceCount { get; set; }
        public decimal Balance { get; set; }
        /// <summary>
        /// Not nullable, so an unset target reads as 0 rather than null.
        /// </summary>
        public int MergeToCustomerId { get; set; }
        public int UserId { get; set; }
    }
}
