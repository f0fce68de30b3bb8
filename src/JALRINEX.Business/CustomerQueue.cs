/*
 * Works through a queue of customers that clients named on their orders; each entry stays Pending
 * until it is linked to a master customer. Listing and search read only pending rows, and a
 * separate search offers active master customers as candidates. All three resolutions go through
 * Resolve. Resolve optionally inserts a new customer or DBA name, then links the entry's client
 * and order to the resulting customer and stamps the entry, all in one transaction.
 */
using System.Collections.Generic;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ICustomerQueue
    {
        IEnumerable<CustomerQueueModel> GetCustomerList();
        IEnumerable<CustomerQueueModel> GetCustomerSearchResult(CustomerQueueModel model);
        IEnumerable<CustomerQueueModel> GetMasterCustomerList(string name, string phone, string cityStateZip);
        ResponseModel AssignCustomerNo(CustomerQueueModel model);
        ResponseModel CreateCustomer(CustomerQueueModel model);
        ResponseModel CustomerSetupAsDBA(CustomerQueueModel model);
        ResponseModel deleteOrderList(CustomerQueueDeleteModel OrderIds);
    }

    /// <summary>
    /// New customers that clients named on their orders, waiting to be matched to a master customer,
    /// created as one, or set up as a DBA name of one.
    /// </summary>
    public class CustomerQueue : ICustomerQueue
    {
        /// <summary>
        /// Shared prefix that ends inside the WHERE clause with a trailing space, so callers append
        /// ORDER BY or further AND conditions. The LEFT JOIN keeps entries not yet tied to a
        /// customer, giving them a null CustomerNo.
        /// </summary>
        private const string Pending = @"SELECT q.*, cl.ClientName, c.CustomerNo FROM CustomerQueue q JOIN Client cl ON cl.Id = q.ClientId
            LEFT JOIN Customer c ON c.Id = q.CustomerId WHERE q.Status = 'Pending' ";

        public IEnumerable<CustomerQueueModel> GetCustomerList()
        {
            return DbHelper.Query<CustomerQueueModel>(Pending + "ORDER BY q.CreatedDate, q.Id");
        }

        public IEnumerable<CustomerQueueModel> GetCustomerSearchResult(CustomerQueueModel model)
        {
            // Each filter is skipped when empty: ClientId 0, a null or blank name or city, or a
            // null StateId. Name matches anywhere in the text, city only as a prefix, both
            // case-insensitively through ILIKE.
            return DbHelper.Query<CustomerQueueModel>(Pending + @"AND (@ClientId = 0 OR q.ClientId = @ClientId)
                AND (COALESCE(@CustomerName, '') = '' OR q.CustomerName ILIKE '%' || @CustomerName || '%')
                AND (COALESCE(@City, '') = '' OR q.City ILIKE @City || '%') AND (@StateId IS NULL OR q.StateId = @StateId)
                ORDER BY q.CreatedDate, q.Id", model);
        }

        public IEnumerable<CustomerQueueModel> GetMasterCustomerList(string name, string phone, string cityStateZip)
        {
            // Only active customers are offered. The single cityStateZip value matches the city
            // anywhere in its text or the zip as a prefix, so "606" finds zips starting with 606
            // as well as cities containing it.
            return DbHelper.Query<CustomerQueueModel>(@"SELECT c.Id AS CustomerId, c.CustomerNo, c.CustomerName, c.Address1, c.Address2, c.City, c.StateId, c.Zip, c.CountryId, c.Phone
                FROM Customer c WHERE c.IsActive AND (COALESCE(@name, '') = '' OR c.CustomerName ILIKE '%' || @name || '%')
                AND (COALESCE(@phone, '') = '' OR c.Phone LIKE '%' || @phone || '%')
                AND (COALESCE(@cityStateZip, '') = '' OR c.City ILIKE '%' || @cityStateZip || '%' OR c.Zip LIKE @cityStateZip || '%')
                ORDER BY c.CustomerName", new { name, phone, cityStateZip });
        }

        public ResponseModel AssignCustomerNo(CustomerQueueModel model)
        {
            // No insert here; the entry is tied to the existing master customer in
            // model.CustomerId.
            return Resolve(model, "Assigned", null);
        }

        public ResponseModel CreateCustomer(CustomerQueueModel model)
        {
            // The new CustomerNo is the next CustomerNoSeq value cast to text, and RETURNING Id
            // gives Resolve the new customer's id.
            return Resolve(model, "Created", @"INSERT INTO Customer (CustomerNo, CustomerName, Address1, Address2, City, StateId, Zip, CountryId, Phone)
                VALUES (nextval('CustomerNoSeq')::text, @CustomerName, @Address1, @Address2, @City, @StateId, @Zip, @CountryId, @Phone) RETURNING Id");
        }

        public ResponseModel CustomerSetupAsDBA(CustomerQueueModel model)
        {
            // The name and address become an extra DBA entry under the existing master customer.
            // RETURNING CustomerId hands that customer's id back to Resolve.
            return Resolve(model, "DBA", @"INSERT INTO CustomerNameAddress (CustomerId, Name, Address1, Address2, City, StateId, Zip, CountryId, Phone, IsDBA, UserId)
                VALUES (@CustomerId, @CustomerName, @Address1, @Address2, @City, @StateId, @Zip, @CountryId, @Phone, true, @UserId) RETURNING CustomerId");
        }

        public ResponseModel deleteOrderList(CustomerQueueDeleteModel OrderIds)
        {
            // Only rows still Pending are removed, so resolved entries survive even when their ids
            // are passed. A null id list becomes an empty array and deletes nothing.
            var rows = DbHelper.Execute("DELETE FROM CustomerQueue WHERE Id = ANY(@Ids) AND Status = 'Pending'", new { Ids = (OrderIds.Ids ?? new List<int>()).ToArray() });
            return new ResponseModel { Status = rows > 0 ? 1 : 0, Message = rows + " queued customer(s) deleted." };
        }

        /// <summary>Runs the optional insert (which yields the master customer id), then links the queued customer's client and order to it.</summary>
        private static ResponseModel Resolve(CustomerQueueModel model, string status, string insert)
        {
            // The entry must still be Pending, so a second resolution of the same entry fails
            // here.
            var queued = DbHelper.Single<CustomerQueueModel>("SELECT * FROM CustomerQueue WHERE Id = @Id AND Status = 'Pending'", new { model.Id });
            if (queued == null)
            {
                return new ResponseModel { Id = model.Id, Status = (int)Status.Fail, Message = "Queued customer not found." };
            }
            // Assigned and DBA need an existing master customer, while Created makes its own. A
            // null CustomerId counts zero rows and fails here too, so CustomerId.Value below is
            // reached only with an id.
            if (status != "Created" && DbHelper.Scalar<int>("SELECT count(*) FROM Customer WHERE Id = @CustomerId", model) == 0)
            {
                return new ResponseModel { Id = model.Id, Status = (int)Status.Fail, Message = "Select a master customer." };
            }
            // Insert values come from the request when it carries a customer name, otherwise from
            // the stored entry. Either way the chosen master id and acting user are copied onto it
            // for the @CustomerId and @UserId parameters.
            var source = string.IsNullOrEmpty(model.CustomerName) ? queued : model;
            source.CustomerId = model.CustomerId;
            source.UserId = model.UserId;
            return DbHelper.Transaction((conn, tx) =>
            {
                var customerId = insert == null ? model.CustomerId.Value : conn.ExecuteScalar<int>(insert, source, tx);
                var args = new { model.Id, CustomerId = customerId, queued.ClientId, queued.OrderId, Status = status, model.UserId };
                // Adds the client–customer link only if that pair is absent, so resolving several
                // entries from one client to the same customer leaves a single link.
                conn.Execute(@"INSERT INTO ClientCustomer (ClientId, CustomerId) SELECT @ClientId, @CustomerId
                    WHERE NOT EXISTS (SELECT 1 FROM ClientCustomer WHERE ClientId = @ClientId AND CustomerId = @CustomerId)", args, tx);
                conn.Execute("UPDATE Orders SET CustomerId = @CustomerId WHERE Id = @OrderId", args, tx);
                conn.Execute("UPDATE CustomerQueue SET CustomerId = @CustomerId, Status = @Status, UserId = @UserId WHERE Id = @Id", args, tx);
                // The status is lower-cased: "Created" gives "Customer created." and "DBA" gives
                // "Customer dba.". The Id returned is the master customer's, not the queue
                // entry's.
                return new ResponseModel { Id = customerId, Status = (int)Status.Success, Message = "Customer " + status.ToLower() + "." };
            });
        }
    }
}
