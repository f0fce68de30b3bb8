/*
 * Serves verification report data through three actions: a GET for lookup data, a search, and an
 * export. Each one is handed to the injected IVerificationReport.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class VerificationReportApiController : ApiController
    {
        #region Variable Declaration

        public IVerificationReport VerificationReport { get; set; }

        #endregion

        #region Default Constructor

        public VerificationReportApiController(IVerificationReport verificationReport)
        {
            VerificationReport = verificationReport;
        }

        #endregion

        [HttpGet]
        public ResultModel GetVerificationReportLookup()
        {
            return VerificationReport.GetLookup();
        }

        /// <summary>
        /// PUT carries the search criteria in the request body. Invalid criteria still return 200
        /// OK, with a ResponseModel carrying the error messages and the Fail status.
        /// </summary>
        [HttpPut]
        public IHttpActionResult GetVerificationReport(VerificationReportSearchModel verificationReportSearch)
        {
            if (ModelState.IsValid)
            {
                return Ok(VerificationReport.GetVerificationReport(verificationReportSearch));
            }
            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
        }

        /// <summary>
        /// The export result is turned into the HTTP response by
        /// ReportGeneratorWeb.GetReportResult. This action skips the ModelState check that the
        /// search performs.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage ExportVerificationReport(VerificationReportSearchModel verificationsearch)
        {
            return ReportGeneratorWeb.GetReportResult(VerificationReport.ExportVerificationReport(verificationsearch), null);
        }
    }
}
