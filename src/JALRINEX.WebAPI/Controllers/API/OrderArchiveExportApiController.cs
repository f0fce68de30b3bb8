/*
 * Exports the filtered order archive. Posted search values select archived orders through the
 * order list service, and the list is rendered with rptOrderArchive.rdlc, defaulting to Excel when
 * no reportType is sent.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Linq;
using System.Web.Http;
using System.Net.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class OrderArchiveExportApiController : ApiController
    {
        public IOrderList Order;
        /// <summary>
        /// This class is used to manage the orderarchive export api action method
        /// </summary>
        public OrderArchiveExportApiController(IOrderList order)
        {
            Order = order;
        }

        [HttpPost]
        public HttpResponseMessage Export(OrderSearchModel searchvalues)
        {
            // ToList materializes the archive rows once, before they are handed to the report
            // generator.
            var listitem = Order.getOrderArchiveFilteredList(searchvalues).ToList();
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "Order Archive",
                ReportType = searchvalues.reportType == null ? "Excel" : searchvalues.reportType,
                DataSetName = "OrderArchiveDataSet",
                ReportData = listitem,
                ReportName = "rptOrderArchive.rdlc",
                DeviceInfo = @"<DeviceInfo>" +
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
