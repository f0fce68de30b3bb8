/*
 * Exports the full participant list in the format named by the reportType query value. The
 * participant setup service builds the report model for ReportGeneratorWeb.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantListExportApiController : ApiController
    {
        /// <summary>
        /// This class is used to manage the participant export api action method
        /// </summary>
        public IParticipantSetup Participant { get; set; }
        public ParticipantListExportApiController(IParticipantSetup participant)
        {
            Participant = participant;
        }
        [HttpGet]
        public HttpResponseMessage ExportParticipantListReport(string reportType)
        {
            // A request with model-state errors returns a JSON ResponseModel with Status Fail and
            // HTTP 200 instead of a file, so the caller must tell the two apart by content type or
            // body.
            if (ModelState.IsValid)
            {
                // The whole report definition, layout and data alike, comes from the service; this
                // action only renders it.
                return ReportGeneratorWeb.GetReportResult(Participant.ExportParticipantListReport(reportType));
            }
            else
            {
                var responsemessage = new ResponseModel
                {
                    Message = ExtensionHelper.GetErrorMessages(ModelState),
                    Status = (int)Status.Fail
                };
                var objJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(responsemessage);
                HttpResponseMessage errorResponse = Request.CreateResponse(HttpStatusCode.OK);
                errorResponse.Content = new StringContent(objJSON, Encoding.UTF8, "application/json");
                return errorResponse;
            }
        }
    }
}
