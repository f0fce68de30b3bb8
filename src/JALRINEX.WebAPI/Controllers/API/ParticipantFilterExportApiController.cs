/*
 * Exports a participant list filtered by loan type and client type, with all values taken from the
 * query string. The participant setup service builds the whole report model, and
 * ReportGeneratorWeb renders it.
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
    /// <summary>
    /// This class is used to filter the client type exporting to PDF, EXCEL & VIEW
    /// </summary>
    public class ParticipantFilterExportApiController : ApiController
    {
        public IParticipantSetup Participant { get; set; }
        public ParticipantFilterExportApiController(IParticipantSetup participant)
        {
            Participant = participant;
        }

        /// <summary>
        /// Used to filter participant list based on id
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ExportFilterParticipantList(int loanType, int clientType, string reportType)
        {
            // When binding adds errors to ModelState, no error status code is sent. Instead the
            // failure is serialized as a ResponseModel JSON body with HTTP 200, so callers must
            // check Status in the body rather than the status code.
            if (ModelState.IsValid)
            {
                return ReportGeneratorWeb.GetReportResult(Participant.ExportParticipantFilteredListReport(loanType, clientType, reportType));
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
