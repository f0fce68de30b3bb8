/*
 * Serves the surcharge report both for viewing and for export, and both are driven by the same
 * SurchargeReportSearchModel.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Web.Http;
using System.Net.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class SurchargeReportApiController : ApiController
    {
        public ISurchargeReport Surcharge { get; set; }

        public SurchargeReportApiController(ISurchargeReport surcharge)
        {
            Surcharge = surcharge;
        }
        [HttpPut]
        public IHttpActionResult GetSurchargeReport(SurchargeReportSearchModel surchargeSearch)
        {
            // Any exception from the service is caught and replaced by a generic Fail
            // ResponseModel with HTTP 200, so the original error details never reach the caller.
            try
            {
                return Ok(Surcharge.GetSurchargeReport(surchargeSearch));
            }
            catch (Exception)
            {
                return Ok(new ResponseModel { Message = "Error Fetching Details", Status = (int)Status.Fail });
            }
        }
        [HttpPost]
        public HttpResponseMessage ExportSurchargeReport(SurchargeReportSearchModel surchargeSearch)
        {
          // There is no try block here, so failures while building or rendering the export
          // propagate out of the action.
          return  ReportGeneratorWeb.GetReportResult(Surcharge.ExportSurchargeReport(surchargeSearch));
        }
    }
}
