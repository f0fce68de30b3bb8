/*
 * Exports order history search results as a report file. The POST body supplies both the search
 * filters and reportType. The filtered list is fetched from IOrderList, read into a list, and
 * rendered by ReportGeneratorWeb with rptOrderHistory on a 20in wide page, with narrower right and
 * bottom margins than the other exports.
 */
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using JALRINEX.Models;
using JALRINEX.Business;

namespace JALRINEX.WebAPI.Controllers
{
    public class OrderHistoryExportApiController : ApiController
    {
        public IOrderList Order;
        public OrderHistoryExportApiController(IOrderList order)
        {
            Order = order;
        }
        [HttpPost]
        public HttpResponseMessage Export(OrderSearchModel searchvalues)
        {
            var result = Order.getOrderHistoryFilteredList(searchvalues);
            // ToList runs the filtered query once so the report gets a fixed list. No paging is
            // applied here, so every matching order is exported.
            var onpageResults = result.ToList();
            var reportExportModel = new ReportExportModel
            {
                FileName = "Order History",
                ReportType = searchvalues.reportType,
                DataSetName = "OrderHistoryDataSet",
                ReportData = onpageResults,
                ReportName = "rptOrderHistory.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                "  <OutputFormat></OutputFormat>" +
                "  <PageWidth>20in</PageWidth>" +
                "  <PageHeight>8.5in</PageHeight>" +
                "  <MarginTop>0.5in</MarginTop>" +
                "  <MarginLeft>0.5in</MarginLeft>" +
                "  <MarginRight>0.25in</MarginRight>" +
                "  <MarginBottom>0.25in</MarginBottom>" +
                "</DeviceInfo>"
            };
            return ReportGeneratorWeb.GetReportResult(reportExportModel, null);
        }
    }
}
