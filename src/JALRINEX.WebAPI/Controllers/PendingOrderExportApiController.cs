/*
 * Exports the pending order queue, filtered by a POSTed OrderSearchModel that also carries
 * reportType. The list comes from IOrderList.getOrderPendingFilteredList and is read into a list.
 * ReportGeneratorWeb then renders it through rptPendingOrderQueue on an 18.5in wide landscape
 * page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using JALRINEX.Models;
using JALRINEX.Business;

namespace JALRINEX.WebAPI.Controllers
{
    public class PendingOrderExportApiController : ApiController
    {
        public IOrderList Order;
        public PendingOrderExportApiController(IOrderList order)
        {
            Order = order;
        }
        [HttpPost]
       public HttpResponseMessage Export(OrderSearchModel searchvalues)
        {
        var result = Order.getOrderPendingFilteredList(searchvalues);
        // Unlike PendingOrderQueueExportApiController, which passes a new empty OrderSearchModel,
        // this export applies the caller's filters. It lists every matching row without paging.
        var onpageResults = result.ToList();
        var reportExportModel = new ReportExportModel
        {
            FileName = "Pending Order Queue",
            ReportType = searchvalues.reportType,
            DataSetName = "PendingOrderQueueDataSet",
            ReportData = onpageResults,
            ReportName = "rptPendingOrderQueue.rdlc",
            DeviceInfo = "<DeviceInfo>" +
             "  <OutputFormat></OutputFormat>" +
             "  <PageWidth>18.5in</PageWidth>" +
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
