/*
 * Exports the client aging invoice list as a report file. The posted filter is cleaned and passed
 * to IIneligibleInvoice. The resulting rows, two report parameters and a layout chosen by report
 * type are then packed into a ReportExportModel for ReportGeneratorWeb.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientAgingExportApiController : ApiController
    {
        public IIneligibleInvoice IneligibleInvoice { get; set; }
        public ClientAgingExportApiController(IIneligibleInvoice ineligibleInvoice)
        {
            IneligibleInvoice = ineligibleInvoice;
        }

        [HttpPost]
        public HttpResponseMessage Export(ClientAgingModel param)
        {
            // A literal "null" text in AssignmentNo or InvoiceNo is replaced by an empty string
            // before the filter runs; other values pass through unchanged.
            param.AssignmentNo = param.AssignmentNo == "null" ? "" : param.AssignmentNo;
            param.InvoiceNo = param.InvoiceNo == "null" ? "" : param.InvoiceNo;
            var export = IneligibleInvoice.GetInvoiceListOnClientAgingFilter(param);
            List<ReportParametersModel> reportParms = new List<ReportParametersModel>();
            // The clientName parameter takes the first row's ClientName, or null when the list is
            // empty. AsOfDate is formatted as month/day/year.
            reportParms.Add(new ReportParametersModel { ParamaterName = "clientName", Value = export.Select(x => x.ClientName).FirstOrDefault() });
            reportParms.Add(new ReportParametersModel { ParamaterName = "AsOfDate", Value = param.AsOfDate.ToString("MM/dd/yyyy") });
            // reportType is lower-cased, so "PDF" or "pdf" picks rptClientAging_Pdf.rdlc and
            // anything else picks the default layout; it must not be null. The page is 24 inches
            // wide.
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel()
            {
                FileName = "Client Aging",
                ReportType = param.reportType,
                DataSetName = "ClientAgingDataSet",
                ReportData = export,
                ReportParametersCollection = reportParms ,
                ReportName= param.reportType.ToLower()=="pdf" ? "rptClientAging_Pdf.rdlc" :"rptClientAging.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                                             "  <OutputFormat></OutputFormat>" +
                                             "  <PageWidth>24in</PageWidth>" +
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
