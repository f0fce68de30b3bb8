/*
 * Serves the participant funding history to a server-side paged grid on HTTP GET. The grid's
 * paging, column, order and search values arrive in the query-string model and are copied into a
 * SearchRequest. The full history list from the service is then paged in memory by the inherited
 * PageResults.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.WebAPI.Controllers
{
     
    public class ParticipantFundingHistoryApiController : SearchController
    {
        public IParticipantFunding ParticipantFunding { get; set; }
        public ParticipantFundingHistoryApiController(IParticipantFunding participantFunding)
        {
            ParticipantFunding = participantFunding;
        }

        [HttpGet]
        public IHttpActionResult GetParticipantFundingHistory([FromUri] FundingHistorySearchModel searchvalues)
        {
            SearchRequest searchRequest = new SearchRequest
            {
                Draw = searchvalues.Draw,
                Start = searchvalues.Start,
                Length = searchvalues.Length,
                Columns = searchvalues.Columns,
                Order = searchvalues.Order,
                Search = searchvalues.Search
            };
            var response = WrapSearch(ParticipantFunding.GetParticipantFundingHistory(searchvalues).ToList(), searchRequest);
            return Ok(response);
        }

        /// <summary>
        /// No search filter is applied here, so recordsFiltered always equals recordsTotal: with 30
        /// history rows both are 30, and data holds only the requested page.
        /// </summary>
        private static FundingHistoryResponseModel WrapSearch(ICollection<FundingHistoryListModel> details, SearchRequest request)
        {
            return new FundingHistoryResponseModel
            {
                data = PageResults(details, request),
                Draw = request.Draw,
                recordsFiltered = details.Count,
                recordsTotal = details.Count
            };
        }
    }
}
