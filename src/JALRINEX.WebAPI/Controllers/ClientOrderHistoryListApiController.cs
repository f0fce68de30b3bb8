/*
 * Serves the client order history grid with server-side paging. A GET returns lookups for a
 * client, and a POST runs the filtered query and wraps the rows with grid paging metadata.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientOrderHistoryListApiController : SearchController
    {
        public IOrderList OrderList { get; set; }
        public ClientOrderHistoryListApiController(IOrderList orderList)
        {
            OrderList = orderList;
        }
        [HttpGet]
        public ResultModel getClientOrderHistoryListLookUp(int clientId)
        {
            return OrderList.GetClientOrderHistoryListLookUp(clientId);
        }

        [HttpPost]
        public IHttpActionResult getClientOrderHistoryFilteredList(OrderSearchModel searchvalues)
        {
            // The grid fields are copied from the posted model into a SearchRequest, so one body
            // carries both the business filter and the grid's page, order and search state.
            var request = new GridServerProcess.SearchRequest();
            request.Draw = searchvalues.Draw;
            request.Start = searchvalues.Start;
            request.Length = searchvalues.Length;
            request.Columns = searchvalues.Columns;
            request.Order = searchvalues.Order;
            request.Search = searchvalues.Search;
            var History = (OrderList.getOrderHistoryFilteredList(searchvalues))
                        .ToList();
            return Ok(WrapSearch(History, request));
        }

        private static OrderHistoryResponseModel WrapSearch(ICollection<OrderHistoryListModel> details, GridServerProcess.SearchRequest request)
        {
            var response = new OrderHistoryResponseModel();
            response.data = PageResults(details, request);
            response.Draw = request.Draw;
            // Both counts are the full list size, because filtering already happened in the
            // business call. For 120 rows both are 120.
            response.recordsFiltered = details.Count;
            response.recordsTotal = details.Count;
            return response;
        }
    }
}
