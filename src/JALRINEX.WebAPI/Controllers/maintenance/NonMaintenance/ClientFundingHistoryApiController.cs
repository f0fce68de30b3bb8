/*
 * Serves the client funding history grid. A GET binds the search model from the query string, the
 * funding service returns matching rows, and WrapSearch packs them with the base class
 * PageResults.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientFundingHistoryApiController : SearchController
    {
        public IClientFunding ClientFunding { get; set; }

        public ClientFundingHistoryApiController(IClientFunding clientFunding)
        {
            ClientFunding = clientFunding;
        }

        [HttpGet]
        public IHttpActionResult GetFundingHistorytList([FromUri]FundingHistorySearchModel  searchvalues)
        {
            // FromUri makes every field, grid Columns and Order included, come from the query
            // string. Only the six grid fields are copied here.
            var searchRequest = new SearchRequest();
            searchRequest.Draw = searchvalues.Draw;
            searchRequest.Start = searchvalues.Start;
            searchRequest.Length = searchvalues.Length;
            searchRequest.Columns = searchvalues.Columns;
            searchRequest.Order = searchvalues.Order;
            searchRequest.Search = searchvalues.Search;

            // The full search model goes to GetClientFundingHistory, and ToList gives WrapSearch
            // its ICollection.
            var data = WrapSearch(ClientFunding.GetClientFundingHistory(searchvalues).ToList(), searchRequest);
            return Ok(data);
        }

        private static FundingHistoryResponseModel WrapSearch(ICollection<FundingHistoryListModel> details, SearchRequest request)
        {
            FundingHistoryResponseModel responseModel = new FundingHistoryResponseModel();

            responseModel.data = PageResults(details, request);
            responseModel.Draw = request.Draw;
            // Both totals are the count of the list handed to PageResults, so they are always
            // equal.
            responseModel.recordsFiltered = details.Count;
            responseModel.recordsTotal = details.Count;

            return responseModel;
        }
    }
}
