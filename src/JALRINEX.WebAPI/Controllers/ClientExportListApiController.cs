/*
 * Exports the client list report in one of two shapes, chosen by the filter values. When a filter
 * is set, one dataset of filtered clients is rendered with the Filter layouts. Otherwise data1
 * builds a header dataset plus the default filtered list, and the plain layouts are used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using JALRINEX.Models;
using JALRINEX.Business;
using JALRINEX.Common;
namespace JALRINEX.WebAPI.Controllers
{
    public class ClientExportListApiController : ApiController
    {
        public IClientList ClientList { get; set; }

        //Constructor
        public ClientExportListApiController(IClientList clientList)
        {
            ClientList = clientList;
        }

        [HttpPost]
        public HttpResponseMessage Export(int accountExecutive, int loanType, int clientType, string reportType)
        {
            // A filter counts as set when clientType is above 1, or loanType or accountExecutive
            // is above 0. For example, (0, 0, 1) and (0, 0, 0) take the else branch, while (0, 2,
            // 1) takes this one.
            if (clientType > 1 || loanType > 0 || accountExecutive > 0)
            {
                List<ClientListModel> models = ClientList.GetClientFilteredList(accountExecutive,loanType,clientType).ToList();
                // reportType must be exactly "Excel" for the Excel layout; any other value selects
                // the PDF layout. The page is 8.5 by 11 inches.
                return ReportGeneratorWeb.GetReportResult(new ReportExportModel()
                {
                    FileName = "Client List",
                    ReportType = reportType,
                    DataSetName = "ClientListDataSet",
                    ReportData = models,
                    ReportName = reportType == "Excel" ? "rptClientListFilter.rdlc" :"rptClientListPDFFilter.rdlc",
                    DeviceInfo = "<DeviceInfo>" +
                                 "  <OutputFormat></OutputFormat>" +
                                 "  <PageWidth>8.5in</PageWidth>" +
                                 "  <PageHeight>11in</PageHeight>" +
                                 "  <MarginTop>0.5in</MarginTop>" +
                                 "  <MarginLeft>0.5in</MarginLeft>" +
                                 "  <MarginRight>0.25in</MarginRight>" +
                                 "  <MarginBottom>0.25in</MarginBottom>" +
                                 "</DeviceInfo>"
                });
            }
            else
            {
                // data1 is always called with 0, 0, 1. Every argument set that lands in this
                // branch, such as clientType 0 or a negative loanType, therefore yields the same
                // report.
                return ReportGeneratorWeb.GetReportResult(new ReportExportModel()
                {
                    FileName = "Client List",
                    ReportType = reportType, 
                    ReportDataCollection = data1(0,0,1),
                    ReportName = reportType == "Excel" ? "rptClientList.rdlc" : "rptClientListPDF.rdlc",
                    DeviceInfo = "<DeviceInfo>" +
                                 "  <OutputFormat></OutputFormat>" +
                                 "  <PageWidth>8.5in</PageWidth>" +
                                 "  <PageHeight>11in</PageHeight>" +
                                 "  <MarginTop>0.5in</MarginTop>" +
                                 "  <MarginLeft>0.5in</MarginLeft>" +
                                 "  <MarginRight>0.25in</MarginRight>" +
                                 "  <MarginBottom>0.25in</MarginBottom>" +
                                 "</DeviceInfo>"
                });
            }
            
        }

        /// <summary>
        /// Builds the two named datasets the plain layouts read. HeaderClientDataSet comes from the
        /// full client list, and ClientListDataSet from the filtered list for the given arguments.
        /// Both queries run on every call.
        /// </summary>
        public List<ReportDataCollectionModel> data1(int accountExecutive, int loanType, int clientType)
        {
            List<ClientListDataModel> models = ClientList.GetClientList().ToList();
            List<ClientListModel> filteredModels = ClientList.GetClientFilteredList(accountExecutive, loanType, clientType).ToList();
            return new List<ReportDataCollectionModel>(){
                                                        new ReportDataCollectionModel(){DataSetName = "HeaderClientDataSet", ReportData = models},
                                                        new ReportDataCollectionModel(){DataSetName = "ClientListDataSet", ReportData = filteredModels}
                                                    };

        }
    }
}
