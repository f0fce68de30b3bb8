/*
 * Builds a client transaction report for download. The posted filter is forced to exclude
 * participants and the matching transactions are fetched. Two report parameters are then derived,
 * the client name and a date caption, before ReportGeneratorWeb renders rptClientTransaction.rdlc
 * in the requested format, or PDF by default.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Net.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientTransactionExportApiController : ApiController
    {
        /// <summary>
        /// This class is used to manage the clienttransaction export api action method
        /// </summary>
        public ITransactionReport Transaction;
        public ClientTransactionExportApiController(ITransactionReport transaction)
        {
            Transaction = transaction;
        }

        [HttpPost]
        public HttpResponseMessage ExportTransactionReport(TransactionFilterModel reportFilter)
        {
            // Setting IncludeParticipants to false overrides whatever the caller sent, so this
            // export always queries with participants excluded.
            reportFilter.IncludeParticipants = false;
            List<TransactionListModel> list = Transaction.GetTransactionReportList(reportFilter).ToList(); ;

            List<ReportParametersModel> reportParms = new List<ReportParametersModel>();
            // A ClientId of 0 gives "All Clients". Otherwise the name is taken from the first
            // fetched row for that client, so when no row matches, for example on an empty result,
            // the parameter value is null.
            string clientName = reportFilter.ClientId == 0 || list == null ? "All Clients" : list.Where(f => f.ClientId == reportFilter.ClientId).Select(f => f.ClientName).FirstOrDefault();
            reportParms.Add(new ReportParametersModel { ParamaterName = "clientName", Value = clientName });
            // Both dates must be present to get a range caption. If either one is missing, the
            // caption falls back to today's date. All dates use the MM/dd/yyyy format.
            if (reportFilter.StartDate != null && reportFilter.EndDate != null)
            {
                reportParms.Add(new ReportParametersModel { ParamaterName = "DateRange", Value = "Date Range : " + ((DateTime)reportFilter.StartDate).ToString("MM/dd/yyyy") + " to " + ((DateTime)reportFilter.EndDate).ToString("MM/dd/yyyy") });
            }
            else
            {
                reportParms.Add(new ReportParametersModel { ParamaterName = "DateRange", Value = "As of Date : " + DateTime.Now.ToString("MM/dd/yyyy") });
            }

            // A page width of 24in minus two 1in margins leaves 22in of printable width.
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "Transaction",
                ReportType = reportFilter.reportType == null ? "PDF" : reportFilter.reportType,
                DataSetName = "TransactionDataSet",
                ReportData = list,
                ReportParametersCollection = reportParms,
                ReportName = "rptClientTransaction.rdlc",
                DeviceInfo = @"<DeviceInfo>" +
                              "  <OutputFormat></OutputFormat>" +
                              "  <PageWidth>24in</PageWidth>" +
                              "  <PageHeight>8.5in</PageHeight>" +
                              "  <MarginTop>0.5in</MarginTop>" +
                              "  <MarginLeft>1in</MarginLeft>" +
                              "  <MarginRight>1in</MarginRight>" +
                              "  <MarginBottom>0.5in</MarginBottom>" +
                              "</DeviceInfo>",
            });
        }
    }
}
