/*
 * Backs the order screens by splitting orders into three queues with SQL filters: pending, history
 * and archive. Each lookup or search method pairs one filter with a call to the injected
 * IOrderListRepository; client-scoped variants pass a clientId where the others pass null. Batch
 * edits go through Changed, which rejects an empty selection and turns the affected count into a
 * message.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IOrderList
    {
        ResultModel GetOrderPendingLookUps();
        ResultModel GetClientOrderPendingListLookUps(int clientId);
        ResultModel GetOrderHistoryListLookUp();
        ResultModel GetClientOrderHistoryListLookUp(int clientId);
        ResultModel GetOrderArchiveListLookUp();
        IEnumerable<OrderPendingListModel> getOrderPendingFilteredList(OrderSearchModel searchvalues);
        IEnumerable<OrderHistoryListModel> getOrderHistoryFilteredList(OrderSearchModel searchvalues);
        IEnumerable<OrderArchiveListModel> getOrderArchiveFilteredList(OrderSearchModel searchvalues);
        IEnumerable<BaseLookup> getOrderHistoryRelatedStatusLookUp();
        IEnumerable<BaseLookup> getOrderReasonCodeLookUp();
        IEnumerable<BaseLookup> getPendingOrderReasonCodeLookUp();
        IEnumerable<BaseLookup> GetPONumberLookup(int clientId);
        ResponseModel deleteOrderPendingList(DeleteBaseModel orderIds);
        ResponseModel deleteOrderArchiveList(DeleteBaseModel orderIds);
        ResponseModel updateOrderPendingList(OrderPendingUpdateModel orderIds);
    }

    /// <summary>
    /// Pending order queue, order history and order archive. Deleting a pending order moves it to the archive.
    /// </summary>
    public class OrderList : IOrderList
    {
        /// <summary>
        /// These fragments are written against the orders alias o. An unarchived order is pending
        /// or history by its Status, and every archived order is in the archive whatever its
        /// Status. An unarchived order with NULL Status fits neither Pending nor History, since the
        /// comparison yields NULL.
        /// </summary>
        private const string Pending = "NOT o.IsArchived AND o.Status = 'Pending'";
        private const string History = "NOT o.IsArchived AND o.Status <> 'Pending'";
        private const string Archived = "o.IsArchived";

        /// <summary>
        /// Set by the constructor; every query and change in this class goes through it.
        /// </summary>
        private readonly IOrderListRepository repository;

        public OrderList(IOrderListRepository repository)
        {
            this.repository = repository;
        }

        public ResultModel GetOrderPendingLookUps()
        {
            // Client and customer lists come from pending orders of all clients (null client), and
            // reason codes use the same true flag as getPendingOrderReasonCodeLookUp.
            return Result(new
            {
                ClientLookup = repository.GetOrderLookup("Client", Pending, null),
                CustomerLookup = repository.GetOrderLookup("Customer", Pending, null),
                ReasonCodeLookup = repository.GetReasonCodes(true)
            });
        }

        public ResultModel GetClientOrderPendingListLookUps(int clientId)
        {
            // There is no client list here; customers are limited to this client's pending orders,
            // and PO numbers to this client.
            return Result(new
            {
                CustomerLookup = repository.GetOrderLookup("Customer", Pending, clientId),
                ReasonCodeLookup = repository.GetReasonCodes(true),
                PONumberLookup = repository.GetPONumbers(clientId)
            });
        }

        public ResultModel GetOrderHistoryListLookUp()
        {
            // History lookups swap reason codes for statuses fetched with true, the same list that
            // getOrderHistoryRelatedStatusLookUp returns.
            return Result(new
            {
                ClientLookup = repository.GetOrderLookup("Client", History, null),
                CustomerLookup = repository.GetOrderLookup("Customer", History, null),
                StatusLookup = repository.GetStatuses(true)
            });
        }

        public ResultModel GetClientOrderHistoryListLookUp(int clientId)
        {
            return Result(new
            {
                CustomerLookup = repository.GetOrderLookup("Customer", History, clientId),
                StatusLookup = repository.GetStatuses(true),
                PONumberLookup = repository.GetPONumbers(clientId)
            });
        }

        public ResultModel GetOrderArchiveListLookUp()
        {
            // The archive asks for statuses with false, unlike both history lookups.
            return Result(new
            {
                ClientLookup = repository.GetOrderLookup("Client", Archived, null),
                CustomerLookup = repository.GetOrderLookup("Customer", Archived, null),
                StatusLookup = repository.GetStatuses(false)
            });
        }

        public IEnumerable<OrderPendingListModel> getOrderPendingFilteredList(OrderSearchModel searchvalues)
        {
            // The queue filter is passed together with the caller's search values.
            return repository.GetOrders<OrderPendingListModel>(Pending, searchvalues);
        }

        public IEnumerable<OrderHistoryListModel> getOrderHistoryFilteredList(OrderSearchModel searchvalues)
        {
            return repository.GetOrders<OrderHistoryListModel>(History, searchvalues);
        }

        public IEnumerable<OrderArchiveListModel> getOrderArchiveFilteredList(OrderSearchModel searchvalues)
        {
            return repository.GetOrders<OrderArchiveListModel>(Archived, searchvalues);
        }

        public IEnumerable<BaseLookup> getOrderHistoryRelatedStatusLookUp()
        {
            return repository.GetStatuses(true);
        }

        /// <summary>
        /// Passes false, while getPendingOrderReasonCodeLookUp passes true.
        /// </summary>
        public IEnumerable<BaseLookup> getOrderReasonCodeLookUp()
        {
            return repository.GetReasonCodes(false);
        }

        public IEnumerable<BaseLookup> getPendingOrderReasonCodeLookUp()
        {
            return repository.GetReasonCodes(true);
        }

        public IEnumerable<BaseLookup> GetPONumberLookup(int clientId)
        {
            return repository.GetPONumbers(clientId);
        }

        public ResponseModel deleteOrderPendingList(DeleteBaseModel orderIds)
        {
            // Deleting a pending order only archives it: IsArchived, ArchivedDate and ModifiedBy
            // are set, and the Pending filter is passed along with the ids.
            return Changed(orderIds.Ids, ids => repository.UpdateOrders("IsArchived = true, ArchivedDate = now(), ModifiedBy = @UserId", Pending, ids, new { orderIds.UserId }), "moved to the archive");
        }

        public ResponseModel deleteOrderArchiveList(DeleteBaseModel orderIds)
        {
            // Rows are removed only here, with the Archived filter passed along with the ids.
            return Changed(orderIds.Ids, ids => repository.DeleteOrders(Archived, ids), "deleted");
        }

        public ResponseModel updateOrderPendingList(OrderPendingUpdateModel orderIds)
        {
            // Sets the reason code on the selected pending orders; a null Comments keeps each
            // order's existing comment through COALESCE with o.Comments.
            return Changed(orderIds.Ids, ids => repository.UpdateOrders("ReasonCodeId = @ReasonCodeId, Comments = COALESCE(@Comments, o.Comments), ModifiedBy = @UserId",
                Pending, ids, new { orderIds.ReasonCodeId, orderIds.Comments, orderIds.UserId }), "updated");
        }

        /// <summary>
        /// Wraps any lookup bundle in a ResultModel with success status.
        /// </summary>
        private static ResultModel Result(object data)
        {
            return new ResultModel { Status = (int)Status.Success, Data = data };
        }

        private static ResponseModel Changed(List<int> ids, System.Func<int[], int> change, string done)
        {
            // A null or empty selection fails without calling change, so no SQL runs.
            if (ids == null || ids.Count == 0)
            {
                return new ResponseModel { Status = (int)Status.Fail, Message = "Select at least one order" };
            }
            var count = change(ids.ToArray());
            // Example: 3 ids of which 2 still match give "2 order(s) moved to the archive"; 0
            // matches give Fail with "No selected order could be moved to the archive".
            return count == 0
                ? new ResponseModel { Status = (int)Status.Fail, Message = "No selected order could be " + done }
                : new ResponseModel { Status = (int)Status.Success, Message = count + " order(s) " + done };
        }
    }
}
