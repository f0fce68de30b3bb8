/*
 * Serves the order archive grid through one IOrderList service. A GET returns its lookup data, a
 * POST runs the filtered search and wraps the rows with the base class PageResults, and a PUT
 * passes a DeleteBaseModel on for deletion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.WebAPI.Controllers
{
    public class OrderArchiveListApiController : SearchController
    {
        public IOrderList ArchiveList { get; set; }

        public OrderArchiveListApiController(IOrderList archiveList)
        {
            ArchiveList = archiveList;
        }

        [HttpGet]
        
        public ResultModel getOrderArchiveListLookup()
        {
            try
            {
                return ArchiveList.GetOrderArchiveListLookUp();
            }
            catch (Exception)
            {

                throw;
            }
        }

        [HttpPost]
        public IHttpActionResult getOrderArchiveFilteredList(OrderSearchModel searchvalues)
        {
            // The paging fields are copied out for WrapSearch, and the full model, filters
            // included, goes to getOrderArchiveFilteredList. searchvalues is read without a null
            // check.
            var searchRequest = new SearchRequest();
            searchRequest.Draw = searchvalues.Draw;
            searchRequest.Start = searchvalues.Start;
            searchRequest.Length = searchvalues.Length;
            searchRequest.Columns = searchvalues.Columns;
            searchRequest.Order = searchvalues.Order;
            searchRequest.Search = searchvalues.Search;

            // The result is turned into a list so WrapSearch can take its Count.
            var data = WrapSearch(ArchiveList.getOrderArchiveFilteredList(searchvalues).ToList(), searchRequest);
            return Ok(data);
        }

        private static OrderArchiveListResponseModel WrapSearch(ICollection<OrderArchiveListModel> details, SearchRequest request)
        {
            OrderArchiveListResponseModel responseModel = new OrderArchiveListResponseModel();

            responseModel.data = PageResults(details, request);
            responseModel.Draw = request.Draw;
            // Both totals are the count of the list given to PageResults, so the two are always
            // equal.
            responseModel.recordsFiltered = details.Count;
            responseModel.recordsTotal = details.Count;

            return responseModel;
        }

        [HttpPut]
        public IHttpActionResult deleteOrderArchiveList(DeleteBaseModel OrderIds)
        {
            return Ok(ArchiveList.deleteOrderArchiveList(OrderIds));
        }

    }
}
