/*
 * Exposes the availability report over Web API. A PUT returns the summary for a search model, a
 * GET returns lookup data, and a POST exports the report as a file response. Every action
 * delegates to the injected IAvailabilityReport, and the controller keeps no state of its own.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class AvailabilityReportApiController : ApiController
    {
        public IAvailabilityReport AvailabilityReport { get; set; }
        public ISubLoanSetup SubLoanSetup { get; set; }
        public AvailabilityReportApiController(IAvailabilityReport availabilityReport)
        {
            AvailabilityReport = availabilityReport;
        }

        /// <summary>
        /// Availability report
        /// </summary>
        [HttpPut]
        public IHttpActionResult getAvailabilityReportSummary(AvailabilityReportSearchModel availabilitysearch)
        {
            // Invalid input still answers 200 OK. The caller must read Status, which is set to
            // ResponseCode.Error, and Message, which is built from the model-state errors.
            if (ModelState.IsValid)
            {
                return Ok(AvailabilityReport.getAvailabilityReportSummary(availabilitysearch));
            }
            else
            {
                return Ok(new ResponseModel()
                {
                    Message = ModelState.GetErrorMessages(),
                    Status = (int)ResponseCode.Error
                });
            }
        }

        [HttpGet]
        public ResultModel getAvailabilityReportLookUps()
        {
            return AvailabilityReport.getAvailabilityReportLookUps();
        }

        [HttpPost]
        public HttpResponseMessage ExportAvailabilityReport(AvailabilityReportSearchModel availabilitysearch)
        {
            return ReportGeneratorWeb.GetReportResult(AvailabilityReport.ExportAvailabilityReport(availabilitysearch));
        }
    }
}
