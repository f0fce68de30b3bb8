/*
 * Serves the unapplied cash report. PUT returns the filtered rows for a posted
 * UnappliedCashReportModel, and POST renders the export that the on-account cash service builds
 * from the same model.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class UnappliedCashReportApiController : ApiController
    {
        public IClientOnAccountCash OnAccountCash;
        public UnappliedCashReportApiController(IClientOnAccountCash onAccountCash)
        {
            OnAccountCash = onAccountCash;
        }
        [HttpPut]
        public IEnumerable<OnAccountCashApprovalModel> GetFilteredUnappliedCashList(UnappliedCashReportModel unapplieCash)
        {
            return OnAccountCash.GetFilteredUnappliedCashList(unapplieCash);
        }
        [HttpPost]
        public HttpResponseMessage ExportUnappliedCash(UnappliedCashReportModel unapplieCash)
        {
            // Unlike UnappliedCashExportApiController, this action takes its layout and parameters
            // entirely from the service.
            return ReportGeneratorWeb.GetReportResult(OnAccountCash.ExportUnappliedCash(unapplieCash));
        }
    }
}
