/*
 * Serves the client-list surcharge report either as JSON data through PUT or as a rendered
 * rptClientSurchargeFeeReport.rdlc file through POST. Both actions validate the posted
 * ClientSurchargeReportModel first and both call GetSurchargeReportOnClientList, so the view and
 * the export are built from the same query. In both cases, validation failures come back as a Fail
 * ResponseModel with HTTP 200.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class SurchargeReportOnClientListApiController : ApiController
    {
        public ISurchargeReport Surcharge { get; set; }

        public SurchargeReportOnClientListApiController(ISurchargeReport surcharge)
        {
            Surcharge = surcharge;
        }
        [HttpPut]
        public IHttpActionResult GetSurchargeReportOnClientList(ClientSurchargeReportModel surchargeSearch)
        {
            if (ModelState.IsValid)
            {
                // On success the data travels in ResponseObject with Status Success, and Message
                // is left unset.
                var resmodel = new ResponseModel
                {
                    ResponseObject = Surcharge.GetSurchargeReportOnClientList(surchargeSearch),
                    Status = (int)Status.Success
                };
                return Ok(resmodel);
            }

            else
            {
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });
            }
        }

        [HttpPost]
        public HttpResponseMessage GetSurchargeReportOnClientListExport(ClientSurchargeReportModel surchargeSearch)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var data = Surcharge.GetSurchargeReportOnClientList(surchargeSearch);

                    List<ReportParametersModel> reportParms = new List<ReportParametersModel>();
                    // The AsOfDate parameter shows the requested date, or the current date when
                    // AsOfDate is null, formatted as MM/dd/yyyy. The '/' in that format is a .NET
                    // date-separator placeholder, so the current culture decides which character
                    // is actually printed.
                    reportParms.Add(new ReportParametersModel { ParamaterName = "AsOfDate", Value = surchargeSearch.AsOfDate == null ? DateTimeOffset.Now.ToString("MM/dd/yyyy") : surchargeSearch.AsOfDate.Value.ToString("MM/dd/yyyy") });
                    // A 20in page with a 0.5in left margin and a 0.25in right margin leaves
                    // 19.25in of printable width.
                    return ReportGeneratorWeb.GetReportResult(new ReportExportModel
                    {
                        FileName = "Surcharge Report",
                        ReportType = surchargeSearch.ReportType,
                        DataSetName = "ClientSurchargeFeeReport",
                        ReportData = data,
                        ReportName = "rptClientSurchargeFeeReport.rdlc",
                        DeviceInfo = @"<DeviceInfo>" +
                              "  <OutputFormat></OutputFormat>" +
                              "  <PageWidth>20in</PageWidth>" +
                              "  <PageHeight>8.5in</PageHeight>" +
                              "  <MarginTop>0.5in</MarginTop>" +
                              "  <MarginLeft>0.5in</MarginLeft>" +
                              "  <MarginRight>0.25in</MarginRight>" +
                              "  <MarginBottom>0.25in</MarginBottom>" +
                               "</DeviceInfo>"
                    });
                }
                catch (Exception)
                {
                    // throw; rethrows the original exception with its stack trace intact, so
                    // export errors reach the Web API pipeline instead of being turned into a
                    // ResponseModel.
                    throw;
                }
            }

            else
            {
                // The error body is built by hand because this action returns HttpResponseMessage,
                // where Ok(...) cannot be used.
                var responsemessage = new ResponseModel
                {
                    Message = ExtensionHelper.GetErrorMessages(ModelState),
                    Status = (int)Status.Fail
                };
                var objJSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(responsemessage);
                HttpResponseMessage errorResponse = Request.CreateResponse(HttpStatusCode.OK);
                errorResponse.Content = new StringContent(objJSON, System.Text.Encoding.UTF8, "application/json");              
                return  errorResponse;
            }
        }

    }
}
