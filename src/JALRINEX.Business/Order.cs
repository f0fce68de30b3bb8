/*
 * Inserts a batch of orders for one client and customer inside a single transaction. InsertOrders
 * is internal and static and takes the caller's connection and transaction, so its inserts belong
 * to whatever transaction the caller opened. It returns the new Ids in input order.
 */
using System.Collections.Generic;
using System.Data;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IOrder
    {
        ResponseModel SubmitOrder(OrderSubmissionModel model);
    }

    /// <summary>
    /// New orders entered for a client's customer; they join the pending order queue.
    /// </summary>
    public class Order : IOrder
    {
        public ResponseModel SubmitOrder(OrderSubmissionModel model)
        {
            // model.Orders must not be null; an empty list inserts nothing and still reports
            // success with "0 order(s) submitted".
            var count = DbHelper.Transaction((conn, tx) => InsertOrders(conn, tx, model.ClientId, model.CustomerId, model.UserId, model.Orders, false).Count);
            return new ResponseModel { Id = model.CustomerId, Status = (int)Status.Success, Message = count + " order(s) submitted" };
        }

        internal static List<int> InsertOrders(IDbConnection conn, IDbTransaction tx, int clientId, int customerId, int userId, List<OrderDetailModel> orders, bool isClientOrder)
        {
            var ids = new List<int>();
            foreach (var order in orders)
            {
                // Fallbacks inside the insert: a customerId of 0 is stored as NULL, and SubLoanId
                // is the client's lowest SubLoan Id (NULL if it has none). OrderDate defaults to
                // today, and a missing TermId takes the TermsId of the ClientCustomer row for this
                // pair.
                ids.Add(conn.ExecuteScalar<int>(@"INSERT INTO Orders (ClientId, CustomerId, SubLoanId, PONumber, OrderDate, ShipDate, Amount, TermsId, Comments, IsClientOrder, CreatedBy)
                    VALUES (@clientId, NULLIF(@customerId, 0), (SELECT min(Id) FROM SubLoan WHERE ClientId = @clientId), @PONumber, COALESCE(@OrderDate, current_date),
                            @ShipDate, @Amount, COALESCE(@TermId, (SELECT TermsId FROM ClientCustomer WHERE ClientId = @clientId AND CustomerId = @customerId LIMIT 1)),
                            @Comments, @isClientOrder, @userId) RETURNING Id",
                    new { clientId, customerId, userId, isClientOrder, order.PONumber, order.OrderDate, order.ShipDate, order.Amount, order.TermId, order.Comments }, tx));
            }
            return ids;
        }
    }
}
