/*
 * Lists and exports paid invoices. A PUT returns customers matching a PaidInvoiceModel filter. A
 * POST runs GetPaidInvoiceListOnFilter and renders the rows as a file through ReportGeneratorWeb.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class PaidInvoiceExportApiController : ApiController
    {
        public IPaidInvoice PaidInvoice { get; set; }

        public PaidInvoiceExportApiController(IPaidInvoice paidInvoice)
        {
            PaidInvoice = paidInvoice;
        }

        [HttpPost]
        public HttpResponseMessage Export(PaidInvoiceModel models)
        {
            var export = PaidInvoice.GetPaidInvoiceListOnFilter(models);
            // reportType is lower-cased before comparing, so "PDF" picks rptPaidInvoices_PDF.rdlc
            // and other values pick the default layout. It must be non-null, because ToLower is
            // called on it. The page is 15 by 8 inches.
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel()
            {
                FileName = "Paid Invoice",
                ReportType = models.reportType,
                DataSetName = "PaidInvoiceDataSet",
                ReportData = export,
                ReportName= models.reportType.ToLower()=="pdf" ? "rptPaidInvoices_PDF.rdlc": "rptPaidInvoices.rdlc"
                ,
                DeviceInfo = "<DeviceInfo>" +
                                             "  <OutputFormat></OutputFormat>" +
                                             "  <PageWidth>15in</PageWidth>" +
                                             "  <PageHeight>8in</PageHeight>" +
                                             "  <MarginTop>0.5in</MarginTop>" +
                                             "  <MarginLeft>1in</MarginLeft>" +
                                             "  <MarginRight>1in</MarginRight>" +
                                             "  <MarginBottom>0.5in</MarginBottom>" +
                                             "</DeviceInfo>"
            });

        }


        /// <summary>
        /// PaidInvoiceModel serves both as the filter input and as the element type of the returned
        /// customer list.
        /// </summary>
        [HttpPut]
        public IEnumerable<PaidInvoiceModel> GetCustomerListOnFilter(PaidInvoiceModel model)
        {
            return PaidInvoice.GetCustomerListOnFilter(model); 
        }
    }
}
