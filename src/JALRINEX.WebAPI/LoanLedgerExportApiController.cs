/*
 * Exports the loan ledger as a rendered report. It fetches ledger rows for the filter, builds the
 * parameters the report template shows, and passes the data, template name, output type and page
 * layout to ReportGeneratorWeb.
 */
using JALRINEX.Business;
using JALRINEX.WebAPI;
using JALRINEX.Models;
using log4net;
using Microsoft.Reporting.WebForms;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace JALRINEX.WebAPI
{
    public class LoanLedgerExportApiController : ApiController
    {
       public ILoanLedgerReport LoanLedger;
        public LoanLedgerExportApiController(ILoanLedgerReport loanledger)
        {
            LoanLedger = loanledger;
        }
        [HttpPost]
        public HttpResponseMessage ExportLoanLedgerReport(LoanLedgerReportModel reportFilter)
        {
            // GetLookUps is forced to false on the incoming filter before it reaches the business
            // layer, whatever the client sent.
            reportFilter.GetLookUps = false;
            var loanLedgerReportList = LoanLedger.ExportLoanLedgerReport(reportFilter);
            var parameterCollection = new System.Collections.Generic.List<ReportParametersModel>();
            // These names must match the parameters declared in rptLoanLedger.rdlc for the values
            // to appear in the report.
            parameterCollection.Add(new ReportParametersModel {ParamaterName= "subLoanNo",Value=reportFilter.SubLoanNo });
                parameterCollection.Add(new ReportParametersModel { ParamaterName="clientName",Value=reportFilter.ClientName });
            // The range label needs both dates. If either is missing, the label becomes "As of
            // Date : " followed by today's date in MM/dd/yyyy.
            if (reportFilter.StartDate.HasValue && reportFilter.EndDate.HasValue)
            {
                parameterCollection.Add(new ReportParametersModel { ParamaterName = "DateRange", Value ="Date Range : " +reportFilter.StartDate.Value.ToString("MM/dd/yyyy")+ " to "+ reportFilter.EndDate.Value.ToString("MM/dd/yyyy") });                
            }
            else
            {
                parameterCollection.Add(new ReportParametersModel { ParamaterName = "DateRange", Value = "As of Date : " + DateTime.Now.ToString("MM/dd/yyyy") });
            }
            // A null reportType falls back to PDF. DeviceInfo sets a page 20 inches wide and 8.5
            // inches tall, with half-inch top and bottom margins and one-inch side margins;
            // OutputFormat is left empty.
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel() {FileName= "LoanLedger"
                , ReportType=(reportFilter.reportType==null?"PDF": reportFilter.reportType)
                , DataSetName = "LoanLedgerDataSet", ReportData = loanLedgerReportList, ReportParametersCollection= parameterCollection,
                ReportName = "rptLoanLedger.rdlc",
                DeviceInfo="<DeviceInfo>" +
                "  <OutputFormat></OutputFormat>" +
                "  <PageWidth>20in</PageWidth>" +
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
