/*
 * Exposes the AR aging screen over Web API: lookups, a summary search and a file export, each
 * handed straight to the injected IARAging service. For the export, the service's report
 * description goes to ReportGeneratorWeb, which builds the HTTP response.
 */
using System.Net.Http;
using System.Web.Http;
using JALRINEX.Models;
using JALRINEX.Business;
using JALRINEX.Models.AuthenticationModel;
using JALRINEX.Extensions;
using ClosedXML.Excel;

namespace JALRINEX.WebAPI.Controllers
{
    public class ARAgingApiController : ApiController
    {
        //dependency injection 
        public IARAging ARAging { get; set; }

        public ARAgingApiController(IARAging araging)
        {
            this.ARAging = araging;
        }

        // Get ARAging LookUps
        [HttpGet]
        public ResultModel getARAgingLookUps()
        {
            return ARAging.getARAgingLookUps();
        }

        // Get ARAging Summary Detail
        [HttpPut]
        public IHttpActionResult getARAgingSummaryDetail(ARAgingSearchModel arAgingSearch)
        {
            // Uses PUT with the search model in the body, and the service result is wrapped
            // unchanged in a 200 response.
            return Ok(ARAging.getARAgingSummaryDetail(arAgingSearch));
        }

        //Export Ar Aging Report

        [HttpPost]
        public HttpResponseMessage ExportArAgingReport(ARAgingSearchModel search)
        {
            return ReportGeneratorWeb.GetReportResult(ARAging.ExportARAgingReport(search), null);
        }
    }

}
