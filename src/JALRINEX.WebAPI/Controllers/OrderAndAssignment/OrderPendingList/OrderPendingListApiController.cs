/*
 * Serves the pending order grid through one IOrderList service. A GET returns lookups, a POST runs
 * the filtered search and wraps the rows for the grid, and a PUT passes a DeleteBaseModel on for
 * deletion.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.WebAPI.Controllers
{
    public class OrderPendingListApiController : SearchController
    {
        public IOrderList Pendinglist { get; set; }

        public OrderPendingListApiController(IOrderList pendinglist)
        {
            Pendinglist = pendinglist;
        }

        [HttpGet]
        public ResultModel getOrderPendingLookUps()
        {
            return  Pendinglist.GetOrderPendingLookUps();
        }

        [HttpPost]
        public IHttpActionResult getOrderPendingFilteredList(OrderSearchModel searchvalues)
        {
            // The paging fields are copied into a SearchRequest for WrapSearch, and the whole
            // model, filters included, goes to the business call. searchvalues must be non-null.
            var searchRequest = new SearchRequest();
            searchRequest.Draw = searchvalues.Draw;
            searchRequest.Start = searchvalues.Start;
            searchRequest.Length = searchvalues.Length;
            searchRequest.Columns = searchvalues.Columns;
            searchRequest.Order = searchvalues.Order;
            searchRequest.Search = searchvalues.Search;

            // The result is turned into a list because WrapSearch takes an ICollection and reads
            // its Count.
            var data = WrapSearch(Pendinglist.getOrderPendingFilteredList(searchvalues).ToList(), searchRequest);
            return Ok(data);
        }

        private static OrderPendingListResponseModel WrapSearch(ICollection<OrderPendingListModel> details, SearchRequest request)
        {
            OrderPendingListResponseModel responseModel = new OrderPendingListResponseModel();

            responseModel.data = PageResults(details, request);
            responseModel.Draw = request.Draw;
            // recordsFiltered and recordsTotal come from the same list count, so they are always
            // equal.
            responseModel.recordsFiltered = details.Count;
            responseModel.recordsTotal = details.Count;

            return responseModel;
        }

        [HttpPut]
        public IHttpActionResult deleteOrderPendingList(DeleteBaseModel OrderIds)
        {
            // The delete model comes from the request body, and whatever the service returns is
            // sent back under a 200 response.
            return Ok(Pendinglist.deleteOrderPendingList(OrderIds));
        }
    }
}
