/*
 * Exports unapplied cash for one client. The client id and format come from the query string, and
 * a report model with CustomerId set to 0 is built to fetch the rows. ReportGeneratorWeb then
 * renders them with a fixed "All Customers" caption.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class UnappliedCashExportApiController : ApiController
    {
        /// <summary>
        /// This class is used to manage the unappliedcash list export api action method
        /// </summary>
        public IClientOnAccountCash OnAccountCash;
        public UnappliedCashExportApiController(IClientOnAccountCash onAccountCash)
        {
            OnAccountCash = onAccountCash;
        }
        [HttpPost]
        public HttpResponseMessage ExportUnappliedCash(int clientId, string ReportType)
        {
            UnappliedCashReportModel unapplieCash = new UnappliedCashReportModel() { ClientId = clientId, ReportType = ReportType ,CustomerId=0};
            IEnumerable<OnAccountCashApprovalModel> Lists = OnAccountCash.GetFilteredUnappliedCashList(unapplieCash);
            List<ReportParametersModel> reportParms = new List<ReportParametersModel>();
            // CustomerName is always the fixed text "All Customers", matching the CustomerId of 0
            // set above.
            reportParms.Add(new ReportParametersModel { ParamaterName = "CustomerName", Value = "All Customers" });
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "UnAppliedCash",
                ReportType = ReportType == null ? "PDF" : ReportType,
                DataSetName = "dsUnappliedCash",
                ReportData = Lists,
                ReportParametersCollection = reportParms,
                ReportName = "rptUnappliedCash.rdlc",
                DeviceInfo = @"<DeviceInfo>" +
                                 "  <OutputFormat></OutputFormat>" +
                                 "  <PageWidth>15in</PageWidth>" +
                                 "  <PageHeight>8.5in</PageHeight>" +
                                 "  <MarginTop>0.5in</MarginTop>" +
                                 "  <MarginLeft>1in</MarginLeft>" +
                                 "  <MarginRight>1in</MarginRight>" +
                                 "  <MarginBottom>0.5in</MarginBottom>" +
                                 "</DeviceInfo>"
            });
        }


    }
}
