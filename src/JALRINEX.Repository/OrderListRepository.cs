/*
 * Order-list SQL run through DbHelper. Each statement joins fixed SQL text with a condition string
 * from the caller, and for lookups also a table name, while the search values go as Dapper
 * parameters. OrderSelect ends with WHERE and OrderFilter starts with AND, so the condition passed
 * to GetOrders must be a complete boolean expression that fits between them.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IOrderListRepository
    {
        List<T> GetOrders<T>(string condition, OrderSearchModel search);
        List<BaseLookup> GetOrderLookup(string table, string condition, int? clientId);
        List<BaseLookup> GetReasonCodes(bool pendingOnly);
        List<BaseLookup> GetStatuses(bool relatedOnly);
        List<BaseLookup> GetPONumbers(int clientId);
        int UpdateOrders(string set, string condition, int[] ids, object values);
        int DeleteOrders(string condition, int[] ids);
    }

    /// <summary>
    /// Order-list data access: pending, history and archive lists, their lookups and bulk changes.
    /// </summary>
    public class OrderListRepository : IOrderListRepository
    {
        /// <summary>
        /// The customer name comes from Customer when the order has a customer id. Otherwise it
        /// comes from the CustomerQueue row, which is joined only for orders whose CustomerId is
        /// null.
        /// </summary>
        private const string OrderSelect = @"SELECT o.Id, o.ClientId, c.ClientName, o.CustomerId, COALESCE(cu.CustomerName, q.CustomerName) AS CustomerName, o.PONumber, o.OrderDate,
                o.ShipDate, o.Amount, t.TermName, o.Status AS StatusName, r.ReasonCode, o.Comments, o.ArchivedDate
            FROM Orders o
            JOIN Client c ON c.Id = o.ClientId
            LEFT JOIN Customer cu ON cu.Id = o.CustomerId
            LEFT JOIN CustomerQueue q ON q.OrderId = o.Id AND o.CustomerId IS NULL
            LEFT JOIN Terms t ON t.Id = o.TermsId
            LEFT JOIN OrderReasonCode r ON r.Id = o.ReasonCodeId
            WHERE ";

        /// <summary>
        /// Each test is skipped when its parameter is null, and the casts give Npgsql a type for
        /// null values. PONumber matches any substring regardless of case, so 12 finds PO-1234.
        /// Both dates are inclusive.
        /// </summary>
        private const string OrderFilter = @"
              AND (@ClientId::int IS NULL OR o.ClientId = @ClientId)
              AND (@CustomerId::int IS NULL OR o.CustomerId = @CustomerId)
              AND (@Status::text IS NULL OR o.Status = @Status)
              AND (@ReasonCodeId::int IS NULL OR o.ReasonCodeId = @ReasonCodeId)
              AND (@PONumber::text IS NULL OR o.PONumber ILIKE '%' || @PONumber || '%')
              AND (@FromDate::date IS NULL OR o.OrderDate >= @FromDate::date)
              AND (@ToDate::date IS NULL OR o.OrderDate <= @ToDate::date)
            ORDER BY o.OrderDate DESC, o.Id DESC";

        public List<T> GetOrders<T>(string condition, OrderSearchModel search)
        {
            return DbHelper.Query<T>(OrderSelect + condition + OrderFilter,
                new { search.ClientId, search.CustomerId, search.Status, search.ReasonCodeId, search.PONumber, search.FromDate, search.ToDate });
        }

        public List<BaseLookup> GetOrderLookup(string table, string condition, int? clientId)
        {
            // The table value names three identifiers: a table T gives x.TName as the text, a join
            // on T and the key o.TId. A null clientId lists values from all clients.
            return DbHelper.Query<BaseLookup>("SELECT DISTINCT x." + table + "Name AS text, x.Id::text AS value FROM Orders o JOIN " + table +
                " x ON x.Id = o." + table + "Id WHERE " + condition + " AND (@clientId::int IS NULL OR o.ClientId = @clientId) ORDER BY 1", new { clientId });
        }

        public List<BaseLookup> GetReasonCodes(bool pendingOnly)
        {
            // When pendingOnly is false the WHERE is always true, so every reason code is listed;
            // when it is true, only pending reasons are.
            return DbHelper.Query<BaseLookup>(@"SELECT ReasonCode || ' - ' || Description AS text, Id::text AS value FROM OrderReasonCode
                WHERE IsPendingReason OR NOT @pendingOnly ORDER BY ReasonCode", new { pendingOnly });
        }

        public List<BaseLookup> GetStatuses(bool relatedOnly)
        {
            // relatedOnly true drops only the Pending status; the value is the status name itself,
            // the form in which Orders.Status is compared.
            return DbHelper.Query<BaseLookup>(@"SELECT StatusName AS text, StatusName AS value FROM OrderStatus
                WHERE StatusName <> 'Pending' OR NOT @relatedOnly ORDER BY Id", new { relatedOnly });
        }

        public List<BaseLookup> GetPONumbers(int clientId)
        {
            return DbHelper.Query<BaseLookup>(@"SELECT DISTINCT PONumber AS text, PONumber AS value FROM Orders
                WHERE ClientId = @clientId AND PONumber IS NOT NULL AND NOT IsArchived ORDER BY 1", new { clientId });
        }

        public int UpdateOrders(string set, string condition, int[] ids, object values)
        {
            var param = new Dapper.DynamicParameters(values);
            param.Add("Ids", ids);
            // set must be a non-empty column list whose parameter names match the properties of
            // values, because ModifiedDate is always appended. An empty ids array matches no row,
            // so 0 is returned.
            return DbHelper.Execute("UPDATE Orders o SET " + set + ", ModifiedDate = now() WHERE o.Id = ANY(@Ids) AND " + condition, param);
        }

        public int DeleteOrders(string condition, int[] ids)
        {
            return DbHelper.Execute("DELETE FROM Orders o WHERE o.Id = ANY(@Ids) AND " + condition, new { Ids = ids });
        }
    }
}
