/*
 * Maintains the master customer record and its link to a client, and answers the customer lookups
 * and per-client credit figures used by order entry. Save keeps the pair of customer name and zip
 * unique and assigns a customer number from a sequence when none is given. SaveClientCustomer
 * first runs Save for a new customer, then creates or updates the client link using the new Id.
 * GetCustomerInformation totals one client's invoices, balance and pending orders for the customer
 * and derives the available credit from them.
 */
using System.Collections.Generic;
using System.Reflection;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ICustomerDetail
    {
        ResponseModel Save(CustomerDetailModel model);
        ResponseModel SaveClientCustomer(CustomerDetailModel model);
        CustomerDetailModel SearchCustomer(CustomerDetailModel model);
        CustomerDetailModel GetCustomerById(string customerID);
        CustomerDetailModel GetCustomerByName(int customerId);
        CustomerInfoModel GetCustomerInfo(int clientId, int customerID);
        OrderCustomerInformationModel GetCustomerInformation(int CustomerId, int ClientId);
        string GetCustomerAddress(int id);
        string GetCustomerNumberforCustomer(int customerid);
        int GetCustomerbyCustomerNo(string customerNo, int clientId);
        IEnumerable<CustomerLookup> GetCustomerLookup(string name = null);
        IEnumerable<CustomerLookup> GetMasterCustomerLookup(string name);
        IEnumerable<CustomerLookup> GetCustomerNoLookup(string number);
        IEnumerable<BaseLookupInt> GetCustomerNumberforLookup();
        IEnumerable<BaseLookupInt> GetCustomerType();
        IEnumerable<BaseLookup> GetCustomerforLookup();
        IEnumerable<BaseLookup> GetCustomerLookupforStatements();
    }

    /// <summary>
    /// Master customer (debtor) detail, its link to clients, and the customer lookups.
    /// </summary>
    public class CustomerDetail : ICustomerDetail
    {
        /// <summary>
        /// The LEFT JOINs keep customers that have no type or country, leaving those names null.
        /// Ends with a space so a WHERE clause can be appended.
        /// </summary>
        internal const string Detail = @"SELECT c.*, t.Description AS CustomerType, co.Name AS Country FROM Customer c LEFT JOIN CustomerMaintenance t ON t.Id = c.CustomerTypeId
            LEFT JOIN Country co ON co.Id = c.CountryId ";

        /// <summary>
        /// Figures for one customer as seen by one client. The client's own credit limit takes
        /// precedence over the customer's. The LEFT JOIN still returns a customer not linked to the
        /// client, with the link fields null. The open-invoice count and oldest date cover unpaid
        /// invoices only, the balance sums unpaid amounts, and the pending total adds up this
        /// client's orders still marked Pending.
        /// </summary>
        private const string Info = @"SELECT c.Id AS CustomerId, cc.ClientId, c.CustomerNo, c.CustomerName, c.Address1, c.Address2, c.City, c.StateId, c.Zip, c.Phone,
            cc.ClientCustomerNo, cc.CreditCodeId, COALESCE(cc.CreditLimit, c.CreditLimit) AS CreditLimit,
            (SELECT count(*) FROM Invoice i WHERE i.CustomerId = c.Id AND i.ClientId = @ClientId AND i.Amount > i.PaidAmount) AS OpenInvoices,
            (SELECT COALESCE(sum(i.Amount - i.PaidAmount), 0) FROM Invoice i WHERE i.CustomerId = c.Id AND i.ClientId = @ClientId) AS Balance,
            (SELECT min(i.InvoiceDate) FROM Invoice i WHERE i.CustomerId = c.Id AND i.ClientId = @ClientId AND i.Amount > i.PaidAmount) AS OldestInvoiceDate,
            (SELECT COALESCE(sum(o.Amount), 0) FROM Orders o WHERE o.CustomerId = c.Id AND o.ClientId = @ClientId AND o.Status = 'Pending') AS PendingOrderAmount
            FROM Customer c LEFT JOIN ClientCustomer cc ON cc.CustomerId = c.Id AND cc.ClientId = @ClientId WHERE c.Id = @CustomerId";

        /// <summary>
        /// Lists active customers only. The text is name and number, such as 'North (1001)', and a
        /// customer without a number shows empty parentheses.
        /// </summary>
        private const string Lookup = "SELECT Id AS value, CustomerName || ' (' || COALESCE(CustomerNo, '') || ')' AS text, CustomerNo, CustomerName FROM Customer WHERE IsActive ";

        public ResponseModel Save(CustomerDetailModel model)
        {
            // Names are compared without regard to case, and a missing zip counts the same as an
            // empty one, so 'north' with no zip clashes with 'North' with zip ''. The record
            // itself is excluded so that an edit does not clash with itself.
            var duplicate = DbHelper.Scalar<int>("SELECT count(*) FROM Customer WHERE lower(CustomerName) = lower(@CustomerName) AND Id <> @Id AND COALESCE(Zip, '') = COALESCE(@Zip, '')", model);
            if (duplicate > 0)
            {
                return new ResponseModel { Id = model.Id, Status = (int)Status.Fail, Message = "A customer with this name and zip already exists." };
            }
            if (model.Id == 0)
            {
                // A blank or null CustomerNo takes the next value from CustomerNoSeq.
                model.Id = DbHelper.Scalar<int>(@"INSERT INTO Customer (CustomerNo, CustomerName, DBAName, Address1, Address2, City, StateId, Zip, CountryId, Phone, Fax, Email, Website, CustomerTypeId, CreditLimit, IsActive)
                    VALUES (COALESCE(NULLIF(@CustomerNo, ''), nextval('CustomerNoSeq')::text), @CustomerName, @DBAName, @Address1, @Address2, @City, @StateId, @Zip, @CountryId, @Phone, @Fax, @Email, @Website, @CustomerTypeId, @CreditLimit, @IsActive) RETURNING Id", model);
                return new ResponseModel { Id = model.Id, Status = (int)Status.Success, Message = "Customer saved." };
            }
            // A blank number keeps the stored one. Status is the row count: 1 when the customer
            // was updated, 0 when no customer has this Id.
            var rows = DbHelper.Execute(@"UPDATE Customer SET CustomerNo = COALESCE(NULLIF(@CustomerNo, ''), CustomerNo), CustomerName = @CustomerName, DBAName = @DBAName, Address1 = @Address1, Address2 = @Address2,
                City = @City, StateId = @StateId, Zip = @Zip, CountryId = @CountryId, Phone = @Phone, Fax = @Fax, Email = @Email, Website = @Website, CustomerTypeId = @CustomerTypeId,
                CreditLimit = @CreditLimit, IsActive = @IsActive, ModifiedBy = @UserId, ModifiedDate = now() WHERE Id = @Id", model);
            return new ResponseModel { Id = model.Id, Status = rows, Message = rows == 1 ? "Customer updated." : "Customer not found." };
        }

        public ResponseModel SaveClientCustomer(CustomerDetailModel model)
        {
            // A new customer is saved first. Save sets model.Id, which the link below relies on.
            if (model.Id == 0)
            {
                var saved = Save(model);
                // Stops when Save returns Status 0 and passes its response back; no link is
                // written in that case.
                if (saved.Status == 0)
                {
                    return saved;
                }
            }
            // Only one link exists per client and customer, so the link is updated if present and
            // added otherwise.
            var linkId = DbHelper.Scalar<int?>("SELECT Id FROM ClientCustomer WHERE ClientId = @ClientId AND CustomerId = @Id", model);
            if (linkId == null)
            {
                DbHelper.Execute("INSERT INTO ClientCustomer (ClientId, CustomerId, ClientCustomerNo, CreditLimit) VALUES (@ClientId, @Id, @ClientCustomerNo, @CreditLimit)", model);
            }
            else
            {
                DbHelper.Execute("UPDATE ClientCustomer SET ClientCustomerNo = @ClientCustomerNo, CreditLimit = @CreditLimit WHERE ClientId = @ClientId AND CustomerId = @Id", model);
            }
            return new ResponseModel { Id = model.Id, Status = (int)Status.Success, Message = "Client customer saved." };
        }

        public CustomerDetailModel SearchCustomer(CustomerDetailModel model)
        {
            // Takes the first customer, in name order, whose name contains the search text. When
            // the row comes back as a column dictionary, each column is copied onto the model
            // property of the same name, ignoring case, and columns with no such property are
            // skipped. With no match the model is returned unchanged.
            var found = DbHelper.Single<object>(Detail + "WHERE c.CustomerName ILIKE '%' || @CustomerName || '%' ORDER BY c.CustomerName LIMIT 1", model) as IDictionary<string, object>;
            foreach (var column in found ?? new Dictionary<string, object>())
            {
                typeof(CustomerDetailModel).GetProperty(column.Key, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance)?.SetValue(model, column.Value);
            }
            return model;
        }

        public CustomerDetailModel GetCustomerById(string customerID)
        {
            int id;
            // A non-numeric id returns null; a numeric one loads the customer with that Id.
            return int.TryParse(customerID, out id) ? GetCustomerByName(id) : null;
        }

        public CustomerDetailModel GetCustomerByName(int customerId)
        {
            return DbHelper.Single<CustomerDetailModel>(Detail + "WHERE c.Id = @Id", new { Id = customerId });
        }

        public CustomerInfoModel GetCustomerInfo(int clientId, int customerID)
        {
            // The arguments are swapped on purpose, because GetCustomerInformation takes the
            // customer first and the client second.
            return GetCustomerInformation(customerID, clientId);
        }

        public OrderCustomerInformationModel GetCustomerInformation(int CustomerId, int ClientId)
        {
            var info = DbHelper.Single<OrderCustomerInformationModel>(Info, new { CustomerId, ClientId });
            if (info != null)
            {
                // Available credit is the limit minus the open balance and the pending orders. For
                // example, 10000 - 6500 - 1200 = 2300; the result goes below zero when those two
                // together exceed the limit.
                info.AvailableCredit = info.CreditLimit - info.Balance - info.PendingOrderAmount;
            }
            return info;
        }

        public string GetCustomerAddress(int id)
        {
            // NULLIF turns blank parts into null and concat_ws skips nulls, so a blank Address2
            // leaves no empty segment between commas.
            return DbHelper.Scalar<string>(@"SELECT concat_ws(', ', NULLIF(Address1, ''), NULLIF(Address2, ''), NULLIF(City, ''), NULLIF(Zip, '')) FROM Customer WHERE Id = @id", new { id });
        }

        public string GetCustomerNumberforCustomer(int customerid)
        {
            return DbHelper.Scalar<string>("SELECT CustomerNo FROM Customer WHERE Id = @customerid", new { customerid });
        }

        public int GetCustomerbyCustomerNo(string customerNo, int clientId)
        {
            // Only customers linked to this client are searched, by master number or by the
            // client's own number. A master-number match is preferred over a row whose master
            // number is set but differs. Returns 0 when nothing matches.
            return DbHelper.Scalar<int?>(@"SELECT c.Id FROM Customer c JOIN ClientCustomer cc ON cc.CustomerId = c.Id AND cc.ClientId = @clientId
                WHERE c.CustomerNo = @customerNo OR cc.ClientCustomerNo = @customerNo ORDER BY (c.CustomerNo = @customerNo) DESC LIMIT 1", new { customerNo, clientId }) ?? 0;
        }

        public IEnumerable<CustomerLookup> GetCustomerLookup(string name = null)
        {
            // Matches names that start with the text; a null name matches every name.
            return DbHelper.Query<CustomerLookup>(Lookup + "AND CustomerName ILIKE COALESCE(@name, '') || '%' ORDER BY CustomerName", new { name });
        }

        public IEnumerable<CustomerLookup> GetMasterCustomerLookup(string name)
        {
            // Matches a name containing the text or a number starting with it.
            return DbHelper.Query<CustomerLookup>(Lookup + "AND (CustomerName ILIKE '%' || COALESCE(@name, '') || '%' OR CustomerNo ILIKE COALESCE(@name, '') || '%') ORDER BY CustomerName", new { name });
        }

        public IEnumerable<CustomerLookup> GetCustomerNoLookup(string number)
        {
            // Matches numbers that start with the text and shows the number itself as the text.
            return DbHelper.Query<CustomerLookup>("SELECT Id AS value, CustomerNo AS text, CustomerNo, CustomerName FROM Customer WHERE IsActive AND CustomerNo ILIKE COALESCE(@number, '') || '%' ORDER BY CustomerNo", new { number });
        }

        public IEnumerable<BaseLookupInt> GetCustomerNumberforLookup()
        {
            // Customers without a number are left out.
            return DbHelper.Query<BaseLookupInt>("SELECT Id AS value, CustomerNo AS text FROM Customer WHERE IsActive AND CustomerNo IS NOT NULL ORDER BY CustomerNo");
        }

        public IEnumerable<BaseLookupInt> GetCustomerType()
        {
            // Returns only active values that belong to the 'Customer Type' maintenance type.
            return DbHelper.Query<BaseLookupInt>(@"SELECT Id AS value, Description AS text FROM CustomerMaintenance
                WHERE IsActive AND TypeId = (SELECT Id FROM CustomerMaintenanceType WHERE Name = 'Customer Type') ORDER BY Description");
        }

        public IEnumerable<BaseLookup> GetCustomerforLookup()
        {
            return DbHelper.Query<BaseLookup>("SELECT Id::text AS value, CustomerName AS text FROM Customer WHERE IsActive ORDER BY CustomerName");
        }

        public IEnumerable<BaseLookup> GetCustomerLookupforStatements()
        {
            // Returns active customers with at least one unpaid invoice, for any client.
            return DbHelper.Query<BaseLookup>(@"SELECT c.Id::text AS value, c.CustomerName AS text FROM Customer c
                WHERE c.IsActive AND EXISTS (SELECT 1 FROM Invoice i WHERE i.CustomerId = c.Id AND i.Amount > i.PaidAmount) ORDER BY c.CustomerName");
        }
    }
}
