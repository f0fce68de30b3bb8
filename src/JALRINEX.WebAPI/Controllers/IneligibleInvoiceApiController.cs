#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Ineligible invoice report, both viewed on screen and exported.
    /// </summary>
    public class IneligibleInvoiceApiController : ApiController
    {
        #region Properies

        public IIneligibleInvoice IneligibleInvoice { get; set; }
        #endregion

        #region Constructor
        public IneligibleInvoiceApiController(IIneligibleInvoice ineligibleInvoice)
        {
            IneligibleInvoice = ineligibleInvoice;
        }
        #endregion

        #region Methods
        /// <summary>
        /// After User Change the filter of report.This method call and get data according to filter.
        /// </summary>
        /// <param name="Client">IneligibleInvoiceReportModel: This is a Filter which based on report get.</param>
        /// <returns>Returns the list of ineligble invoice report.</returns>
        [HttpPut]
        public ResultModel GetIneligbleInoviceReport(IneligibleInvoiceReportModel Client)
        {
            // "0" stands for no reason code selected and becomes an empty string before the query.
            // For example, "0" becomes "", while "12" stays "12".
            Client.ReasonCode = Client.ReasonCode == "0" ? string.Empty : Client.ReasonCode;
            return IneligibleInvoice.GetIneligbleInoviceReport(Client);
        }

        /// <summary>
        /// User download the report as either PDF or Excel.
        /// </summary>
        /// <param name="Client">IneligibleInvoiceReportModel: This is a Filter which based on report get.</param>
        /// <returns>Returns the HttpResponseMessage after export the report in PDF or Excel.</returns>
        [HttpPost]
        public HttpResponseMessage ExportIneligbleInoviceReport(IneligibleInvoiceReportModel Client)
        {
            // The text "null" sent by the client is turned into a real null. The export maps "0"
            // to null, whereas the on-screen report maps "0" to an empty string.
            Client.InvoiceNo = Client.InvoiceNo == "null" ? null : Client.InvoiceNo;
            Client.ReasonCode = Client.ReasonCode == "0" || Client.ReasonCode == "null" ? null : Client.ReasonCode;

            return ReportGeneratorWeb.GetReportResult(IneligibleInvoice.ExportIneligbleInoviceReport(Client), null);
        }
        #endregion
    }
}
