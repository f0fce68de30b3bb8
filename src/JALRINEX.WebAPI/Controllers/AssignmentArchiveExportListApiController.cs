/*
 * Exports the filtered assignment archive as a report file. The posted search values go to
 * IAssignmentArchiveList for the rows. The rows are then handed to ReportGeneratorWeb together
 * with an RDLC report name, a dataset name and a page layout, and ReportGeneratorWeb returns the
 * HTTP response.
 */
using JALRINEX.Business;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;
using JALRINEX.Models.GridServerProcess;
using JALRINEX.Models;
using JALRINEX.Extensions;
using System.Web.Routing;
using Microsoft.Reporting.WebForms;

namespace JALRINEX.WebAPI.Controllers
{
    public class AssignmentArchiveExportListApiController : ApiController
    {
        public IAssignmentArchiveList ArchiveList;
        public AssignmentArchiveExportListApiController(IAssignmentArchiveList archiveList)
        {
            ArchiveList = archiveList;
        }
        // Export Assignment Archive
        [HttpPost]
        public HttpResponseMessage ExportAssignmentArchive(AssignmentArchiveSearchModel searchvalues)
        {
            // ToList copies the filtered rows into a list of AssignmentArchiveListModel, which
            // becomes the report's data.
            var ArchiveExportList = ArchiveList.getAssignmentArchiveFilteredList(searchvalues).ToList<AssignmentArchiveListModel>();

            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName ="Assignment Archive",
                ReportType = searchvalues.reportType ?? "Excel",
                DataSetName = "AssignmentsArchiveDataSet",
                ReportData = ArchiveExportList,
                ReportName = "rptAssignmentsArchive.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                              "  <OutputFormat></OutputFormat>" +
                              "  <PageWidth>16in</PageWidth>" +
                               "  <PageHeight>8.5in</PageHeight>" +
                               "  <MarginTop>0.5in</MarginTop>" +
                               "  <MarginLeft>0.5in</MarginLeft>"+
                               "  <MarginRight>0.25in</MarginRight>"+
                               "  <MarginBottom>0.25in</MarginBottom>"+
                               "</DeviceInfo>"
            }, null);
        }

    }
}
