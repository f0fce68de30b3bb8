/*
 * Exports the client on-account cash list as a report file. The posted model is sent to
 * IClientOnAccountCash for rows, which are bound to the rptOnAccountCashClient.rdlc report and its
 * dsOnAccountCash dataset and rendered through ReportGeneratorWeb.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class OnAccountCashClientExportApiController : ApiController
    {
        //dependency injection
        public IClientOnAccountCash OnAccountCash;

        public OnAccountCashClientExportApiController(IClientOnAccountCash onAccountCash)
        {
            OnAccountCash = onAccountCash;
        }

        //export a list of on account cash
        [HttpPost]
        public HttpResponseMessage ExportOnAccountCashList(OnAccountCashLiteModel cashmodel)
        {
            var result = OnAccountCash.GetOnAccountCashList(cashmodel);
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "On Account Cash List",
                ReportType = cashmodel.reportType,
                DataSetName = "dsOnAccountCash",
                ReportData = result,
                ReportName = "rptOnAccountCashClient.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                "  <OutputFormat></OutputFormat>" +
                 "  <PageWidth>12in</PageWidth>" +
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
