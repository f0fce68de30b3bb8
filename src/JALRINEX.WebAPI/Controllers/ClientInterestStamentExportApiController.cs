/*
 * Exports a client interest statement report on HTTP POST. A valid search model goes to the client
 * list service's export, and ReportGeneratorWeb turns the result into a file response.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientInterestStamentExportApiController : ApiController
    {
        private IClientList ClientList { get; set; }
        public ClientInterestStamentExportApiController(IClientList clientlist)
        {
            ClientList = clientlist;
        }

		[HttpPost]
        public System.Net.Http.HttpResponseMessage ExportClientInterestStatementReport(InterestStatementSearchModel interestsearch)
        {
			if (ModelState.IsValid)
			{
				return ReportGeneratorWeb.GetReportResult(ClientList.ExportClientInterestStatementReport(interestsearch));
			}
			else
			{
				// An invalid model still gets status 200, with a JSON ResponseModel whose Status
				// is Fail and whose Message collects the model-state errors, so callers must read
				// the body to tell a failure from a file.
				var response = new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail };
				var json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(response);
				var httpResponse = Request.CreateResponse(System.Net.HttpStatusCode.OK);
				httpResponse.Content = new System.Net.Http.StringContent(json, System.Text.Encoding.UTF8, "application/json");
				return httpResponse;
			}
        }
    }
}
