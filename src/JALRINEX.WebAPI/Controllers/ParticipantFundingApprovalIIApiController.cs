/*
 * Feeds the second-level participant funding approval grid, using the same steps as the first
 * level but taking rows from GetParticipantFundsforApprovalII. The grid fields build a
 * SearchRequest, all rows are loaded, and WrapSearch builds the page through the inherited
 * PageResults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using JALRINEX.Models.GridServerProcess;
using JALRINEX.Models;
using JALRINEX.Business;
using System.Web.Security;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantFundingApprovalIIApiController : SearchController
    {
        public IFundingApproval FundingApproval { get; set; }

        //dependency injection
        public ParticipantFundingApprovalIIApiController(IFundingApproval fundingApproval)
        {
            FundingApproval = fundingApproval;

        }

        [HttpPost]
        public IHttpActionResult GetParticipantFundsforApprovalII(GridServerProcessingModel searchvalues)
        {
            SearchRequest request = new SearchRequest
            {
                Draw = searchvalues.Draw,
                Start = searchvalues.Start,
                Length = searchvalues.Length,
                Columns = searchvalues.Columns,
                Order = searchvalues.Order,
                Search = searchvalues.Search
            };
            // No filter reaches the service, so each call loads the complete second-level
            // participant list before paging.
            var funding = WrapSearch(FundingApproval.GetParticipantFundsforApprovalII().ToList(), request);

            return Ok(funding);
        }

        #region private methods
        private static ParticipantFundingApprovalResponseModel WrapSearch(ICollection<ParticipantFundingApprovalModel> details, SearchRequest request)
        {
            return new ParticipantFundingApprovalResponseModel
            {
                data = PageResults(details, request),
                Draw = request.Draw,
                recordsFiltered = details.Count,
                recordsTotal = details.Count,
            };
        }
        #endregion
    }
}
