/*
 * Serves verification detail data through three actions: a GET for lookup data, a search, and an
 * export. Each one is passed to the injected IVerificationDetail.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class VerificationDetailApiController : ApiController
    {
        public IVerificationDetail VerificationDetail { get; set; }

        public VerificationDetailApiController(IVerificationDetail verificationDetail)
        {
            VerificationDetail = verificationDetail;
        }

        [HttpGet]
        public ResultModel GetVerificationDetailLookup()
        {
            return VerificationDetail.GetLookup();
        }

        /// <summary>
        /// PUT carries the search criteria in the request body. Invalid criteria still return 200
        /// OK, with a ResponseModel carrying the Fail status.
        /// </summary>
        [HttpPut]
        public IHttpActionResult GetVerificationDetail(VerificationDetailSearchModel verificationDetailSearch)
        {
            if (ModelState.IsValid)
            {
                return Ok(VerificationDetail.GetVerificationDetail(verificationDetailSearch));
            }
            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
        }

        /// <summary>
        /// Builds the HTTP response from the export result through
        /// ReportGeneratorWeb.GetReportResult. Unlike the search, it runs without a ModelState
        /// check.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage ExportVerificationDetail(VerificationDetailSearchModel verificationDetailSearch)
        {
            return ReportGeneratorWeb.GetReportResult(VerificationDetail.ExportVerificationDetail(verificationDetailSearch), null);
        }

    }
}
