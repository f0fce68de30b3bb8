/*
 * Serves the pending order grid for a client. A GET returns the lookups, and a POST returns
 * filtered pending orders wrapped for server-side paging.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientOrderPendingListApiController : SearchController
    {
        public IOrderList Pendinglist { get; set; }
        public ClientOrderPendingListApiController(IOrderList pendinglist)
        {
            Pendinglist = pendinglist;
        }

        [HttpGet]
        public ResultModel getClientOrderPendingListLookUps(int clientId)
        {
            return Pendinglist.GetClientOrderPendingListLookUps(clientId);
        }

        [HttpPost]
        public IHttpActionResult getOrderPendingFilteredList(OrderSearchModel searchvalues)
        {
            // Grid state (draw counter, start, length, columns, order and search) is copied into a
            // SearchRequest, because WrapSearch and PageResults take that type rather than
            // OrderSearchModel.
            var request = new GridServerProcess.SearchRequest();
            request.Draw = searchvalues.Draw;
            request.Start = searchvalues.Start;
            request.Length = searchvalues.Length;
            request.Columns = searchvalues.Columns;
            request.Order = searchvalues.Order;
            request.Search = searchvalues.Search;
            var PendingList = (Pendinglist.getOrderPendingFilteredList(searchvalues))
                        .ToList();
            return Ok(WrapSearch(PendingList, request));
        }
        private static OrderPendingListResponseModel WrapSearch(ICollection<OrderPendingListModel> details, GridServerProcess.SearchRequest request)
        {
            var response = new OrderPendingListResponseModel();
            response.data = PageResults(details, request);
            // Draw is echoed unchanged from the request. recordsFiltered and recordsTotal both
            // hold the row count of the business result.
            response.Draw = request.Draw;
            response.recordsFiltered = details.Count;
            response.recordsTotal = details.Count;
            return response;
        }
    }
}
