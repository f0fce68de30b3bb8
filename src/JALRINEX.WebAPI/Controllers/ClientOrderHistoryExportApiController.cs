/*
 * Exports the order history list as a file. It runs the same filtered query the history grid uses
 * and passes all rows to a single report layout.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientOrderHistoryExportApiController : ApiController
    {
        public IOrderList Order;
        public ClientOrderHistoryExportApiController(IOrderList order)
        {
            Order = order;
        }

        [HttpPost]
        public HttpResponseMessage Export(OrderSearchModel searchvalues)
        {
            var History = (Order.getOrderHistoryFilteredList(searchvalues)).ToList();
            // A null reportType defaults to "Excel". Either type uses rptClientOrderHistory.rdlc
            // on a 20 by 8.5 inch page. ToList materializes the rows before the export model is
            // built.
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel()
            {
                FileName = "Order History",
                ReportType = searchvalues.reportType == null ? "Excel" : searchvalues.reportType,
                DataSetName = "OrderHistoryDataSet",
                ReportData = History,
                ReportName = "rptClientOrderHistory.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                                     "  <OutputFormat></OutputFormat>" +
                                     "  <PageWidth>20in</PageWidth>" +
                                     "  <PageHeight>8.5in</PageHeight>" +
                                     "  <MarginTop>0.5in</MarginTop>" +
                                     "  <MarginLeft>0.5in</MarginLeft>" +
                                     "  <MarginRight>0.25in</MarginRight>" +
                                     "  <MarginBottom>0.25in</MarginBottom>" +
                                     "</DeviceInfo>"
            });
        }
    }
}
