/*
 * Serves the order history grid from IOrderList. A GET returns lookup data, and a POST runs the
 * filtered search and wraps the rows with the base class PageResults and the echoed Draw value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.WebAPI.Controllers
{
    public class OrderHistoryListApiController : SearchController
    {
        public IOrderList OrderList { get; set; }

        public OrderHistoryListApiController(IOrderList orderList)
        {
            OrderList = orderList;
        }

        [HttpGet]
        public ResultModel getOrderHistoryListLookUp()
        {            
            return OrderList.GetOrderHistoryListLookUp();
        }

        [HttpPost]
        public IHttpActionResult getOrderHistoryFilteredList(OrderSearchModel searchvalues)
        {
            // Only the six grid fields go into the SearchRequest, and the full model with its
            // filters goes to getOrderHistoryFilteredList. searchvalues is read without a null
            // check.
            var searchRequest = new SearchRequest();
            searchRequest.Draw = searchvalues.Draw;
            searchRequest.Start = searchvalues.Start;
            searchRequest.Length = searchvalues.Length;
            searchRequest.Columns = searchvalues.Columns;
            searchRequest.Order = searchvalues.Order;
            searchRequest.Search = searchvalues.Search;

            // ToList materializes the rows so WrapSearch has an ICollection with a Count.
            var data = WrapSearch(OrderList.getOrderHistoryFilteredList(searchvalues).ToList(), searchRequest);
            return Ok(data);
        }

        private static OrderHistoryResponseModel WrapSearch(ICollection<OrderHistoryListModel> details, SearchRequest request)
        {
            OrderHistoryResponseModel responseModel = new OrderHistoryResponseModel();

            responseModel.data = PageResults(details, request);
            responseModel.Draw = request.Draw;
            // Both totals use the count of the list passed to PageResults, so they are always
            // equal.
            responseModel.recordsFiltered = details.Count;
            responseModel.recordsTotal = details.Count;

            return responseModel;
        }


    }
}
