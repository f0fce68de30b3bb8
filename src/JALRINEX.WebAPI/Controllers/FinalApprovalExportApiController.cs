/*
 * Exports the final approval list as a report file on GET. All rows come from
 * IApproval.GetFinalApprovalList and are read into a list before ReportGeneratorWeb renders them
 * with the rptFinalApproval definition. reportType from the query selects the output format, and
 * the generator's own response message is returned.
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
    public class FinalApprovalExportApiController : ApiController
    {
        public IApproval Approval;
        public FinalApprovalExportApiController(IApproval approval)
        {
            Approval = approval;
        }

        [HttpGet]
        public HttpResponseMessage ExportClient(string reportType)
        {
            IEnumerable<FinalApprovalModel> result = Approval.GetFinalApprovalList().ToList();
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "Final Approval",
                ReportType = reportType,
                DataSetName = "FinalApprovalDataSet",
                ReportData = result,
                ReportName = "rptFinalApproval.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                   "  <OutputFormat></OutputFormat>" +
                   "  <PageWidth>14in</PageWidth>" +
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
