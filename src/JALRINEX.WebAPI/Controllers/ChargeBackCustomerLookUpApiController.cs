/*
 * Serves the chargeback customer report. Explicitly routed GETs return the customer-name lookup
 * for a client, and the customer or invoice lists for a filter bound from the query string. A POST
 * exports the invoice list. The export builds its ReportExportModel here rather than receiving one
 * from the business layer. The same filtered invoice query feeds both the invoice grid and the
 * file.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
namespace JALRINEX.WebAPI.Controllers
{
    public class ChargeBackCustomerLookUpApiController : ApiController
    {
        private IChargeBackReport ChargeBack;
        public ChargeBackCustomerLookUpApiController(IChargeBackReport chargeback)
        {
            ChargeBack = chargeback;
        }

        [Route("api/ChargeBackCustomerLookUpApi/GetChargeBackCustomerNameLookUp")]
        [HttpGet]
        public IEnumerable<BaseLookup> GetChargeBackCustomerNameLookUp(int clientId)
        {
            return ChargeBack.GetChargeBackCustomerNameLookUp(clientId);
        }

        [HttpPost]
        public HttpResponseMessage ExportClient(ChargeBackReportFiltersModel search)
        {
            IEnumerable<ChargeBackReportModelGrid2> charge = ChargeBack.GetChargeBackFilteredInvoiceList(search);
           
            // reportType must equal "Excel" exactly to get rptChargeBack.rdlc. Any other value,
            // including "excel" or null, selects the PDF layout. The device info sets a 15 by 8.5
            // inch page.
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel()
            {
                FileName = "Charge Back Report",
                ReportType = search.reportType,
                DataSetName = "ChargeBackDataSet",
                ReportData = charge,
                ReportName = search.reportType == "Excel" ? "rptChargeBack.rdlc" : "rptChargeBackPDF.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                                "  <OutputFormat></OutputFormat>" +
                                "  <PageWidth>15in</PageWidth>" +
                                "  <PageHeight>8.5in</PageHeight>" +
                                "  <MarginTop>0.5in</MarginTop>" +
                                "  <MarginLeft>1in</MarginLeft>" +
                                "  <MarginRight>1in</MarginRight>" +
                                "  <MarginBottom>0.5in</MarginBottom>" +
                                "</DeviceInfo>"
            });
        }

        /// <summary>
        /// FromUri makes the filter model bind from query-string values, which a GET needs since it
        /// sends no body.
        /// </summary>
        [Route("api/ChargeBackCustomerLookUpApi/GetChargeBackFilteredCustomerList")]
        [HttpGet]
        public IHttpActionResult GetChargeBackFilteredCustomerList([FromUri] ChargeBackReportFiltersModel chargebacksearch)
        {
            return Ok(ChargeBack.GetChargeBackFilteredCustomerList(chargebacksearch));
        }

        [Route("api/ChargeBackCustomerLookUpApi/GetChargeBackFilteredInvoiceList")]
        [HttpGet]
        public IHttpActionResult GetChargeBackFilteredInvoiceList([FromUri] ChargeBackReportFiltersModel chargebacksearch)
        {
            return Ok(ChargeBack.GetChargeBackFilteredInvoiceList(chargebacksearch));
        }
    }
}
