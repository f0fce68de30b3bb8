/*
 * Exports the management dashboard summary: the posted search goes to IManagementDashBoard, and
 * ReportGeneratorWeb turns the returned report description into the HTTP file response.
 */
using System.Net.Http;
using System.Web;
using System.Web.Http;
using JALRINEX.Models.GridServerProcess;
using JALRINEX.Models;
using JALRINEX.Business;
using System.Web.Security;
using JALRINEX.Extensions;
using ClosedXML.Excel;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace JALRINEX.WebAPI.Controllers
{
    public class ManagementDashboardSummaryApiController : ApiController
    {
        public IManagementDashBoard ManagementDashBoard { get; set; }

        public ManagementDashboardSummaryApiController(IManagementDashBoard managementDashBoard)
        {
            ManagementDashBoard = managementDashBoard;
        }
       
        [HttpPost]
        public HttpResponseMessage ExportManagementDashBoardSummary(ManagementDashboardSearchModel managementsearch)
        {
            // The report contents and settings come entirely from the service result; this
            // controller sets none of them.
            var result = ManagementDashBoard.ExportManagementDashBoardSummaryReport(managementsearch);
            return ReportGeneratorWeb.GetReportResult(result, null);
        }
    }
}
