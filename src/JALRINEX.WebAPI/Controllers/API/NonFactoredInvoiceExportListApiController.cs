/*
 * Exports the non-factored invoice list. The posted filter model selects invoices through the
 * non-factored invoice service, and the same model's reportType picks both the output format and
 * which of two report layouts ReportGeneratorWeb renders.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Web.Http;
using static JALRINEX.Models.ReportParameters;

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// This class is used to manage the non factored invoice list export api action method
    /// </summary>
    public class NonFactoredInvoiceExportListApiController : ApiController
    {
        public INonFactoredInvoice NonFactoredInvoice { get; set; }
        public NonFactoredInvoiceExportListApiController(INonFactoredInvoice nonFactoredInvoice)
        {
            NonFactoredInvoice = nonFactoredInvoice;
        }

        [HttpPost]
        public HttpResponseMessage ExportNonFactoredInvoice(NonFactoredInvoiceModel nonfactor)
        {
            // The filtered sequence is passed on as it is; it is not materialized here.
            IEnumerable<NonFactoredInvoiceListModel> nonFactoredInvoiceList = NonFactoredInvoice.GetNonFactoredFilteredInvoiceList(nonfactor);
            ReportExportModel exportmodel = new ReportExportModel
            {
                FileName = "Non Factored Invoice List",
                ReportType = nonfactor.reportType,
                ReportData = nonFactoredInvoiceList,
                DataSetName = "dsNonFactoredInvoiceList",
                ReportName = nonfactor.reportType == "Excel" ? "rptNonFactoredInvoiceList.rdlc" : "rptNonFactoredInvoiceListForPDF.rdlc",
                DeviceInfo = @"<DeviceInfo>" +
                    "  <OutputFormat></OutputFormat>" +
                    "  <PageWidth>12in</PageWidth>" +
                    "  <PageHeight>8.5in</PageHeight>" +
                    "  <MarginTop>0.5in</MarginTop>" +
                    "  <MarginLeft>1in</MarginLeft>" +
                    "  <MarginRight>1in</MarginRight>" +
                    "  <MarginBottom>0.5in</MarginBottom>" +
                    "</DeviceInfo>",
            };
            return ReportGeneratorWeb.GetReportResult(exportmodel);
        }
    }
}
