/*
 * Exports the pending order queue on GET, with the format chosen by reportType. It uses the same
 * dataset and definition as the POST export in PendingOrderExportApiController, on an 18in rather
 * than 18.5in page, and applies no caller filters.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class PendingOrderQueueExportApiController : ApiController
    {
        public IOrderList Order;
        public PendingOrderQueueExportApiController(IOrderList order)
        {
            Order = order;
        }

        [HttpGet]
        public HttpResponseMessage ExportClient(string reportType)
        {
            // A new OrderSearchModel carries only its default values, so the rows are whatever
            // those defaults select. The sequence goes to the report without ToList.
            var result = Order.getOrderPendingFilteredList(new OrderSearchModel());
            var reportExportModel = new ReportExportModel
            {
                FileName = "Pending Order Queue",
                ReportType = reportType,
                DataSetName = "PendingOrderQueueDataSet",
                ReportData = result,
                ReportName = "rptPendingOrderQueue.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                "  <OutputFormat></OutputFormat>" +
                "  <PageWidth>18in</PageWidth>" +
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
