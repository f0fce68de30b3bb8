/*
 * Serves CIT credit line changes to a server-side paged grid on PUT and exports them as a report
 * on POST. The grid values carried in the model are copied into a SearchRequest. The service's
 * rows are loaded in full, then filtered by the search text and paged in memory by the inherited
 * PageResults.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Models.GridServerProcess;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CITCreditLineChangesApiController : SearchController 
    {
        public IRefactorMaintenance creditLineChanges { get; set; }
        public CITCreditLineChangesApiController(IRefactorMaintenance CreditLineChanges)
        {
            creditLineChanges = CreditLineChanges;
        }
        [HttpPut]
        public IHttpActionResult GetCITCreditLineChanges(CITCreditLineChangesModel model)
        {
            SearchRequest searchRequest = new SearchRequest
            {
                Draw = model.Draw,
                Start = model.Start,
                Length = model.Length,
                Columns = model.Columns,
                Order = model.Order,
                Search = model.Search
            };
            return Ok(WrapSearch(creditLineChanges.GetCITCreditLineChanges(model).ToList(), searchRequest));
        }

        /// <summary>
        /// recordsTotal counts the rows before filtering and recordsFiltered counts them after: 50
        /// rows with 12 matching the search text give 50 and 12, and data holds one page of the 12.
        /// </summary>
        private static CITCreditLineChangesResponseModel WrapSearch(ICollection<CITCreditLineChangesModel> details, SearchRequest request)
        {
            //Credit Line Changes Search
            var filteredCreditLineChanges = ApiHelper.FilterCreditLineChanges(details, request.Search.Value).ToList();
            return new CITCreditLineChangesResponseModel
            {
                data = PageResults(filteredCreditLineChanges, request),
                Draw = request.Draw,
                recordsFiltered = filteredCreditLineChanges.Count,
                recordsTotal = details.Count,
            };
        }

        [HttpPost]
        public HttpResponseMessage ExportCITCreditLineChanges(CITCreditLineChangesModel creditLineModel)
        {
            return ReportGeneratorWeb.GetReportResult(creditLineChanges.ExportCITCreditLineChanges(creditLineModel));
        }
    }
}
