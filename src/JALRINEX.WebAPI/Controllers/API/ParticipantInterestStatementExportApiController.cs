/*
 * Exports the participant interest statement report. The posted search model is validated, the
 * participant list service builds the full report model, and ReportGeneratorWeb renders it.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Web.Http;
using static JALRINEX.Models.ReportParameters;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantInterestStamentExportApiController : ApiController
    {
        /// <summary>
        /// This class is used to manage the participant interest export api action method
        /// </summary>
        private IParticipantList ParticipantList { get; set; }
        public ParticipantInterestStamentExportApiController(IParticipantList participantList)
        {
            ParticipantList = participantList;
        }

        [HttpPost]
        public HttpResponseMessage ExportParticipantInterestStatementReport(ParticipantInterestStatementSearchModel interestsearch)
        {
            // On invalid input no report is produced. A ResponseModel with Status Fail and the
            // model-state errors is serialized with JavaScriptSerializer into a UTF-8
            // application/json body and sent with HTTP 200, so clients that expect a file must
            // check the content type.
            if (ModelState.IsValid)
            {
                return ReportGeneratorWeb.GetReportResult(ParticipantList.ExportParticipantInterestStatementReport(interestsearch));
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
