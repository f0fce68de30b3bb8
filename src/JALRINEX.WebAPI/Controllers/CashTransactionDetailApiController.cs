/*
 * Exposes cash transaction data over Web API by passing each request straight to the injected
 * ICashTransactionDetail. A GET returns the lookup data, and a PUT takes search criteria in the
 * body and returns the summary wrapped in 200 OK. A POST turns the same criteria into an export
 * and hands it to ReportGeneratorWeb.GetReportResult to build the file response.
 */
using ClosedXML.Excel;
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;

namespace JALRINEX.WebAPI.Controllers
{
    public class CashTransactionDetailApiController : ApiController
    {
        public Business.ICashTransactionDetail CashTransactionDetail { get; set; }
        public CashTransactionDetailApiController(Business.ICashTransactionDetail cashTransactionDetail)
        {
            CashTransactionDetail = cashTransactionDetail;
        }
        [HttpGet]
        public ResultModel getCashTransactionDetailLookUps()
        {
            return CashTransactionDetail.getCashTransactionDetailLookUps();
        }

        [HttpPut]
        public IHttpActionResult getCashTransactionReportSummary(CashTransactionSearchModel CashTransactionSearch)
        {
            return Ok(CashTransactionDetail.getCashTransactionSummary(CashTransactionSearch));
        }

        [HttpPost]
        public HttpResponseMessage GetCashTransactionExportReport(CashTransactionSearchModel model)
        {
            return ReportGeneratorWeb.GetReportResult(CashTransactionDetail.ExportCashTransactionReport(model));
        }
    }
}
