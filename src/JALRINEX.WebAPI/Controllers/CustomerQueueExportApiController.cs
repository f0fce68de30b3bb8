/*
 * Exports the customer queue as a report on HTTP GET, loading the full customer list from the
 * injected service and describing the report for ReportGeneratorWeb.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerQueueExportApiController : ApiController
    {
        public ICustomerQueue Customer;
        public CustomerQueueExportApiController(ICustomerQueue customer)
        {
            Customer = customer;
        }

        [HttpGet]
        public HttpResponseMessage Export(string reportType)
		{
			var customerData = Customer.GetCustomerList().ToList();
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "Customer Queue",
                ReportType = reportType,
                DataSetName = "CustomerQueueDataSet",
                ReportData = customerData,
                ReportName = "rptCustomerQueue.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                "  <OutputFormat></OutputFormat>" +
                "  <PageWidth>8.5in</PageWidth>" +
                "  <PageHeight>11in</PageHeight>" +
                "  <MarginTop>0.5in</MarginTop>" +
                "  <MarginLeft>1in</MarginLeft>" +
                "  <MarginRight>1in</MarginRight>" +
                "  <MarginBottom>0.5in</MarginBottom>" +
                "</DeviceInfo>"
            });
        }
    }
}
