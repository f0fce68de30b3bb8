/*
 * Builds a customer's statement through ICustomerStatement, saves it, sends it to the customer's
 * contacts and returns it as a download, in that order. A customer with no data gets a 404
 * instead.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerStatementApiController : ApiController
    {
        public ICustomerStatement CustomerStatement;
        public CustomerStatementApiController(ICustomerStatement customerStatement)
        {
            CustomerStatement = customerStatement;
        }
        [HttpPost]
        public HttpResponseMessage ExportCustomerStatementReport(CustomerStatementModel customer)
        {
            ReportExportModel ReportData = CustomerStatement.GetCustomerStatementReportData(customer.CustomerId);
            // ReportDataCollection must hold at least two data sets. If the report is null, or the
            // first or second set has no rows, the request stops here with 404 and a message
            // naming the customer, before anything is saved or sent.
            if ((ReportData == null) || (ReportData.ReportDataCollection == null) || (ReportData.ReportDataCollection[0].ReportData.Count == 0) || (ReportData.ReportDataCollection[1].ReportData.Count == 0))
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.NotFound)
                {
                    Content = new StringContent(string.Format("No Record found for Customer = {0}", customer.CustomerName)),
                    ReasonPhrase = "No Record found"
                });
            }
            // The send step receives the saved file's path, so saving must come first; the
            // download below reuses the same ReportData.
            string filePath = CustomerStatement.SaveCustomerStatementFile(ReportData, customer.CustomerName);
            CustomerStatement.sendCustomerStatementToContacts(customer.CustomerId, customer.CustomerName, filePath);
            return ReportGeneratorWeb.GetReportResult(ReportData);
        }
    }
}
