/*
 * Feeds the second-level client funding approval grid. It follows the same steps as the first
 * level, but draws its rows from GetFundingforApprovalII: grid fields go into a SearchRequest, all
 * rows are loaded, and WrapSearch builds the page through the inherited PageResults.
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
    public class FundingApprovalIIApiController : SearchController
    {
        public IFundingApproval FundingApproval { get; set; }

        //dependency injection
        public FundingApprovalIIApiController(IFundingApproval fundingApproval)
        {
            FundingApproval = fundingApproval;

        }

        [HttpPost]
        public IHttpActionResult GetFundingforApprovalII(GridServerProcessingModel searchvalues)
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
            // No filter reaches the service here either; every request loads the full second-level
            // list before paging.
            var funding = WrapSearch(FundingApproval.GetFundingforApprovalII().ToList(), request);

            return Ok(funding);
        }

        #region private methods

        private static ClientFundingApprovalResponseModel WrapSearch(ICollection<ClientFundingApprovalModel> details, SearchRequest request)
        {
            return new ClientFundingApprovalResponseModel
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
