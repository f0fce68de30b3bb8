/*
 * Exports the filtered pending order queue as a downloadable report. The posted search values
 * select rows through the order list service, and ReportGeneratorWeb renders them with the
 * rptClientPendingOrder layout in whatever format the request's reportType names.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Net.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientPendingOrderExportApiController : ApiController
    {
        /// <summary>
        /// This class is used to manage the clientpendingorder export api action method
        /// </summary>
        public IOrderList Order;
        public ClientPendingOrderExportApiController(IOrderList order)
        {
            Order = order;
        }

        [HttpPost]
        public HttpResponseMessage Export(OrderSearchModel searchvalues)
        {
            // ToList runs the query once here, so the report receives a fully built list rather
            // than a deferred sequence.
            var listitem = Order.getOrderPendingFilteredList(searchvalues).ToList();
            // The page is 18.5in by 8.5in with 1in side margins, which leaves 16.5in of printable
            // width for the wide queue layout.
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "Pending Order Queue",
                ReportType = searchvalues.reportType,
                DataSetName = "PendingOrderQueueDataSet",
                ReportData = listitem,
                ReportName = "rptClientPendingOrder.rdlc",
                DeviceInfo = @"<DeviceInfo>" +
                "  <OutputFormat></OutputFormat>" +
                "  <PageWidth>18.5in</PageWidth>" +
                "  <PageHeight>8.5in</PageHeight>" +
                "  <MarginTop>0.5in</MarginTop>" +
                "  <MarginLeft>1in</MarginLeft>" +
                "  <MarginRight>1in</MarginRight>" +
                "  <MarginBottom>0.5in</MarginBottom>" +
                "</DeviceInfo>"
            });
        }
    }
}
