/*
 * Exposes audit trail export as two calls. A PUT only validates the search model and reports
 * either success or the collected validation messages. A POST fetches the audit rows and returns
 * them as a rendered report.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.WebAPI;
using JALRINEX.Models;
using log4net;
using Microsoft.Reporting.WebForms;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class AuditTrailExportListApiController : ApiController
    {
        public IAuditTrailExport AuditTrial { get; set; }
        public AuditTrailExportListApiController(IAuditTrailExport auditTrial)
        {
            AuditTrial = auditTrial;
        }

        /// <summary>
        /// This service call for generate an Audit Trial PDF Report Format.
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        [HttpPut]
        public IHttpActionResult ExportAuditTrail(AuditTrailModel search)
        {
            // Both outcomes come back as HTTP 200, so callers must read the Status field rather
            // than the HTTP code.
            if (ModelState.IsValid)
                return Ok(new ResponseModel
                {
                    Message = string.Empty,
                    Status = (int)Status.Success
                });
            return Ok(new ResponseModel
            {
                Message = ModelState.GetErrorMessages(),
                Status = (int)Status.Fail
            });
        }
        [HttpPost]
        public HttpResponseMessage ExportAuditTrailList(AuditTrailModel search)
        {
            // Overwrites any sort sent by the client, so the export request always carries "Id
            // Desc".
            search.SortBy = "Id Desc";
            return ReportGeneratorWeb.GetReportResult(AuditTrial.GetExportAuditTrailList(search));
        }
    }
}
