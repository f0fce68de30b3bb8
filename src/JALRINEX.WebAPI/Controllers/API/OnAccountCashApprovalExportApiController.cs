/*
 * Exports on-account cash as a report in two ways that share one layout, dataset name and page
 * setup. The GET export renders the approval list taken from GetOnAccountCashApprovalList, and the
 * POST export renders the list filtered by a posted model. Both hand a ReportExportModel to
 * ReportGeneratorWeb, so a change to rptOnAccountCash.rdlc or dsOnAccountCash affects both.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class OnAccountCashApprovalExportApiController : ApiController
    {
        /// <summary>
        /// This class is used to manage the on account cash list export api action method
        /// </summary>
        public IClientOnAccountCash OnAccountCash;
        public OnAccountCashApprovalExportApiController(IClientOnAccountCash onAccountCash)
        {
            OnAccountCash = onAccountCash;
        }

        [HttpGet]
        public HttpResponseMessage ExportClient(string reportType)
        {
            // Only the OnAccountCashApproval collection of the returned model goes into the
            // report; no other data on that model is used here.
            ClientOnAccountCashApproveLiteModel model = OnAccountCash.GetOnAccountCashApprovalList();
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "On Account Cash List",
                ReportType = reportType,
                DataSetName = "dsOnAccountCash",
                ReportData = model.OnAccountCashApproval,
                ReportName = "rptOnAccountCash.rdlc",
                DeviceInfo = @"<DeviceInfo>" +
                        "  <OutputFormat></OutputFormat>" +
                        "  <PageWidth>12in</PageWidth>" +
                        "  <PageHeight>8.5in</PageHeight>" +
                        "  <MarginTop>0.5in</MarginTop>" +
                        "  <MarginLeft>1in</MarginLeft>" +
                        "  <MarginRight>1in</MarginRight>" +
                        "  <MarginBottom>0.5in</MarginBottom>" +
                        "</DeviceInfo>",
            });
        }


        [HttpPost]
        public HttpResponseMessage ExportOnAccountCashList(OnAccountCashLiteModel cashmodel)
        {
            IEnumerable<OnAccountCashApprovalModel> model = OnAccountCash.GetOnAccountCashList(cashmodel);
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "On Account Cash List",
                ReportType = cashmodel.reportType,
                DataSetName = "dsOnAccountCash",
                ReportData = model,
                ReportName = "rptOnAccountCash.rdlc",
                DeviceInfo = @"<DeviceInfo>" +
                        "  <OutputFormat></OutputFormat>" +
                        "  <PageWidth>12in</PageWidth>" +
                        "  <PageHeight>8.5in</PageHeight>" +
                        "  <MarginTop>0.5in</MarginTop>" +
                        "  <MarginLeft>1in</MarginLeft>" +
                        "  <MarginRight>1in</MarginRight>" +
                        "  <MarginBottom>0.5in</MarginBottom>" +
                        "</DeviceInfo>",
            });
        }
    }
}
