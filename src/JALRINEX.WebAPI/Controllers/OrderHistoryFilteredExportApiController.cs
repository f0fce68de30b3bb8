/*
 * Exports filtered order history with the same dataset and .rdlc definition as
 * OrderHistoryExportApiController, but on PUT. Here reportType arrives as a separate parameter,
 * and the margins are 1in at the sides and 0.5in at the top and bottom.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class OrderHistoryFilteredExportApiController : ApiController
    {
        public IOrderList Order;
        public OrderHistoryFilteredExportApiController(IOrderList order)
        {
            Order = order;
        }


        /// <summary>
        /// By default Web API binds the simple reportType from the URI and the complex
        /// OrderSearchModel from the body. The client must therefore put the format in the query
        /// string, and any reportType inside the model is not used by this action.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage ExportClient(string reportType, OrderSearchModel searchvalues)
        {
            var result = Order.getOrderHistoryFilteredList(searchvalues);
            var onpageResults = result.ToList();
            var reportExportModel = new ReportExportModel
            {
                FileName = "Order History",
                ReportType = reportType,
                DataSetName = "OrderHistoryDataSet",
                ReportData = onpageResults,
                ReportName = "rptOrderHistory.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                "  <OutputFormat></OutputFormat>" +
                "  <PageWidth>20in</PageWidth>" +
                "  <PageHeight>8.5in</PageHeight>" +
                "  <MarginTop>0.5in</MarginTop>" +
                "  <MarginLeft>1in</MarginLeft>" +
                "  <MarginRight>1in</MarginRight>" +
                "  <MarginBottom>0.5in</MarginBottom>" +
                "</DeviceInfo>"
            };
            return ReportGeneratorWeb.GetReportResult(reportExportModel, null);
           
        }
    }
}
