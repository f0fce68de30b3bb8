/*
 * Lists pending online client orders for review and lets a client submit new orders for one
 * customer. Each order shows its customer from the customer master or, for a customer not yet on
 * file, from its customer-queue entry. Save runs as one transaction: it updates the chosen
 * customer and inserts the orders through Order.InsertOrders. When no existing customer was
 * chosen, it also queues the entered customer details against each new order.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientOrder
    {
        IEnumerable<ClientOrderModel> GetClientOrderList();
        IEnumerable<ClientOrderModel> GetCustomerFilteredList(ClientOrderCustomerFilteredModel searchvalues);
        IEnumerable<ClientOrderModel> SelectCustomerByName(int customerId);
        IEnumerable<ClientOrderModel> SelectCustomerByNumber(int customerId);
        ResponseModel Save(ClientOrderDetailModel model);
    }

    /// <summary>
    /// Orders that clients submit online for their customers, and the customer picking that goes with them.
    /// </summary>
    public class ClientOrder : IClientOrder
    {
        /// <summary>
        /// Shared select list; any query that uses it must alias the customer source as cu.
        /// </summary>
        private const string CustomerColumns = "cu.Id AS CustomerId, cu.CustomerNo, cu.CustomerName, cu.Address1, cu.City, cu.StateId, cu.Zip, cu.Phone";

        public IEnumerable<ClientOrderModel> GetClientOrderList()
        {
            // Only pending, unarchived client orders are listed, oldest first. The lateral union
            // gives each order its customer: the Customer row when CustomerId is set, otherwise
            // the queued details with CustomerId 0 and no number. Because this is an inner join,
            // an order with neither source does not appear.
            return DbHelper.Query<ClientOrderModel>("SELECT o.Id, o.ClientId, c.ClientName, " + CustomerColumns + @", o.PONumber, o.OrderDate, o.Amount, o.Status AS StatusName
                FROM Orders o JOIN Client c ON c.Id = o.ClientId
                JOIN LATERAL (SELECT Id, CustomerNo, CustomerName, Address1, City, StateId, Zip, Phone FROM Customer WHERE Id = o.CustomerId
                    UNION ALL SELECT 0, NULL, CustomerName, Address1, City, StateId, Zip, Phone FROM CustomerQueue WHERE OrderId = o.Id AND o.CustomerId IS NULL) cu ON true
                WHERE o.IsClientOrder AND o.Status = 'Pending' AND NOT o.IsArchived ORDER BY o.CreatedDate, o.Id");
        }

        public IEnumerable<ClientOrderModel> GetCustomerFilteredList(ClientOrderCustomerFilteredModel searchvalues)
        {
            // Returns active customers linked to the client. The name filter matches anywhere in
            // the name, the number filter only at its start, and a null filter is not applied.
            return DbHelper.Query<ClientOrderModel>("SELECT cc.ClientId, c.ClientName, " + CustomerColumns + @"
                FROM ClientCustomer cc JOIN Client c ON c.Id = cc.ClientId JOIN Customer cu ON cu.Id = cc.CustomerId
                WHERE cc.ClientId = @ClientId AND cu.IsActive
                  AND (@CustomerName::text IS NULL OR cu.CustomerName ILIKE '%' || @CustomerName || '%')
                  AND (@CustomerNo::text IS NULL OR cu.CustomerNo ILIKE @CustomerNo || '%')
                ORDER BY cu.CustomerName", new { searchvalues.ClientId, searchvalues.CustomerName, searchvalues.CustomerNo });
        }

        /// <summary>
        /// Both selections load the single customer with this id; whether it was picked by name or
        /// by number plays no part here.
        /// </summary>
        public IEnumerable<ClientOrderModel> SelectCustomerByName(int customerId)
        {
            return SelectCustomer(customerId);
        }

        public IEnumerable<ClientOrderModel> SelectCustomerByNumber(int customerId)
        {
            return SelectCustomer(customerId);
        }

        public ResponseModel Save(ClientOrderDetailModel model)
        {
            DbHelper.Transaction((conn, tx) =>
            {
                // The name is always overwritten, while the other fields change only when a value
                // was given. For a new customer, CustomerId is 0 and this update matches no row.
                conn.Execute(@"UPDATE Customer SET CustomerName = @CustomerName, Address1 = COALESCE(@Address1, Address1), City = COALESCE(@City, City),
                    StateId = COALESCE(@StateId, StateId), Zip = COALESCE(@Zip, Zip), Phone = COALESCE(@Phone, Phone) WHERE Id = @CustomerId", model, tx);
                // ToArray runs the inserts now, inside the transaction, so the queue statement
                // below can use the new order ids.
                var ids = Order.InsertOrders(conn, tx, model.ClientId, model.CustomerId, model.UserId, model.Orders, true).ToArray();
                // A customer new to the client waits in the customer queue, one entry per order, until it is matched to a master customer.
                return conn.Execute(@"INSERT INTO CustomerQueue (ClientId, OrderId, CustomerName, Address1, City, StateId, Zip, Phone, UserId)
                    SELECT @ClientId, o.Id, @CustomerName, @Address1, @City, @StateId, @Zip, @Phone, @UserId FROM Orders o WHERE o.Id = ANY(@ids) AND @CustomerId = 0",
                    new { model.ClientId, model.CustomerId, model.CustomerName, model.Address1, model.City, model.StateId, model.Zip, model.Phone, model.UserId, ids }, tx);
            });
            // Success is reported whenever the transaction returns. The message counts the orders
            // submitted, not the rows written.
            return new ResponseModel { Id = model.CustomerId, Status = (int)Status.Success, Message = model.Orders.Count + " order(s) submitted" };
        }

        private static IEnumerable<ClientOrderModel> SelectCustomer(int customerId)
        {
            return DbHelper.Query<ClientOrderModel>("SELECT " + CustomerColumns + " FROM Customer cu WHERE cu.Id = @customerId", new { customerId });
        }
    }
}
