/*
 * Serves the customer aging report. A PUT passes the CustomerAgingModel filter to
 * ICustomerAging.GetCustomerAging and returns its ResultModel. A POST sends the same filter to
 * ExportCustomerAgingReport and hands the resulting export to ReportGeneratorWeb.GetReportResult
 * for the file response.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerAgingApiController : ApiController
    {
        public ICustomerAging CustomerAging { get; set; }
        public CustomerAgingApiController(ICustomerAging customeraging)
        {
            CustomerAging = customeraging;
        }
        [HttpPut]
        public ResultModel GetCustomerAging(CustomerAgingModel reportFilter)
        {
            return CustomerAging.GetCustomerAging(reportFilter);
        }
        [HttpPost]
        public HttpResponseMessage ExportCustomerAging(CustomerAgingModel reportFilter)
        {
            return ReportGeneratorWeb.GetReportResult(CustomerAging.ExportCustomerAgingReport(reportFilter));
        }
    }
}
