/*
 * Exports the phase II client approval list as a report on GET. It follows the same steps as
 * ApprovalIExportApiController: fetch every row from IApproval and read it into a list, then let
 * ReportGeneratorWeb render it and return its response.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ApprovalIIExportApiController : ApiController
    {
        public IApproval Approval;

        public ApprovalIIExportApiController(IApproval approval)
        {
            Approval = approval;
        }

        [HttpGet]
        public HttpResponseMessage ExportClient(string reportType)
        {
            IEnumerable<ApprovalPhaseIIModel> result = Approval.GetApprovalPhaseIIList().ToList();

            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "Client Approval II",
                ReportType = reportType,
                DataSetName = "dsClientApprovalPhaseII",
                ReportData = result,
                ReportName = "ClientApprovalP2.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                "  <OutputFormat></OutputFormat>" +
                "  <PageWidth>11in</PageWidth>" +
                "  <PageHeight>8.5in</PageHeight>" +
                "  <MarginTop>0.5in</MarginTop>" +
                "  <MarginLeft>1in</MarginLeft>" +
                "  <MarginRight>1in</MarginRight>" +
                "  <MarginBottom>0.5in</MarginBottom>" +
                "</DeviceInfo>"
            }, null);


        }
    }
}
