using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Web.Http;


namespace JALRINEX.WebAPI.Controllers
{
    public class TermsChangeReportExportApiController : ApiController
    {
        /// <summary>
        /// This class is used to manage the termschangereport export api action method
        /// </summary>
        public ITermChanges TermChanges;
        public TermsChangeReportExportApiController(ITermChanges termChanges)
        {
            TermChanges = termChanges;
        }

        [HttpPost]
        public HttpResponseMessage GetTermChangeExportReport(TermChangeReportModel model)
        {
            // TermChanges builds the whole export model, so file name, layout and page settings
            // are set there, not here.
            return ReportGeneratorWeb.GetReportResult(TermChanges.ExportTermChangesReport(model));
        }
    }
}
