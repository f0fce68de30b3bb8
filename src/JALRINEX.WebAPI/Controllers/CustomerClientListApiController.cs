#region 

using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models.GridServerProcess;
using System.Web.Http;
using System.Net.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerClientListApiController : SearchController
    {
        #region Properies

        public ICustomerClientList CustomerClientList { get; set; }

        #endregion

        #region Constructor
        public CustomerClientListApiController(ICustomerClientList customerClientList)
        {
            CustomerClientList = customerClientList;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Used to get the list of Customer-Client Relationship for filter.
        /// </summary>
        /// <param name="custsearch">CustomerClientSearchModel: This contains all the properties of model on which basis filter is get apply.</param>
        /// <returns>Returns the list of Customer-client relationship fitting the required criteria.</returns>
        [HttpPut]
        public IHttpActionResult GetCustomerClientFilteredList(CustomerClientSearchModel custsearch)
        {
            // Draw is echoed back unchanged, and Start and Length pick the page out of the full
            // result.
            var request = new SearchRequest()
            {
                Draw = custsearch.Draw,
                Start = custsearch.Start,
                Length = custsearch.Length,
                Columns = custsearch.Columns,
                Order = custsearch.Order,
                Search = custsearch.Search
            };

            // All matching rows are loaded and then paged in memory. ToList lets Count be read
            // without running the query again.
            var data = WrapSearch(CustomerClientList.getCustomerClientFilteredList(custsearch).ToList(), request);

            return Ok(data);
        }

        /// <summary>
        /// Filter result
        /// </summary>
        /// <param name="details">Result to be filterd</param>
        /// <returns>filterd result</returns>
        private static CustomerClientListResponseModel WrapSearch(ICollection<CustomerClientListModel> details, SearchRequest request)
        {
            // recordsFiltered and recordsTotal are both the full, unpaged count, so the grid shows
            // no separate unfiltered total.
            return new CustomerClientListResponseModel
            {
                data = PageResults(details, request),
                Draw = request.Draw,
                recordsFiltered = details.Count,
                recordsTotal = details.Count
            };
        }

        /// <summary>
        /// Used to get lookup for Customer-Client relationship screen
        /// </summary>
        /// <returns>Retutns the ok status with lookups.</returns>
        [HttpGet]
        public ResultModel getCustomerClientLookUps()
        {
            return CustomerClientList.getCustomerClientLookUps();
        }

        /// <summary>
        /// Used to export the Customer Client in form of excel or PDF.
        /// </summary>
        /// <param name="custsearch">CustomerClientSearchModel: This is the Filter which will apply while exporting. For instance, it contains value
        /// like client, City, FirstName, LastName, Phone, State and AccountExecutive etc</param>
        /// <returns>Returns the Http Response Message after exporting report.</returns>
        [HttpPost]
        public HttpResponseMessage ExportCustomerClient(CustomerClientSearchModel custsearch)
        {
            // Lookups are switched off for the export, so only the rows the report renders are
            // loaded.
            custsearch.getLookUps = false;
            var data = CustomerClientList.getCustomerClientFilteredList(custsearch);
            var reportExport = new ReportExportModel
            {
                FileName = "Client Customer",
                ReportType = custsearch.reportType == null ? "Excel" : custsearch.reportType,
                DataSetName = "CustomerClientDataSet",
                ReportData = data,
                ReportName = "rptCustomerClient.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                                    "  <OutputFormat></OutputFormat>" +
                                    "  <PageWidth>26in</PageWidth>" +
                                    "  <PageHeight>8.5in</PageHeight>" +
                                    "  <MarginTop>0.5in</MarginTop>" +
                                    "  <MarginLeft>1in</MarginLeft>" +
                                    "  <MarginRight>1in</MarginRight>" +
                                    "  <MarginBottom>0.5in</MarginBottom>" +
                                    "</DeviceInfo>"

            };

            return ReportGeneratorWeb.GetReportResult(reportExport, null);
        }
        #endregion
    }
}
