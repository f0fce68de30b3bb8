/*
 * Backs a server-side data grid of contingent liabilities whose release and close has been
 * initiated, and exports a contingent liability report. The PUT action copies the grid's draw,
 * paging, column, order and search values into a SearchRequest and loads the full initiated list
 * once. It then narrows that list with Filter on the search text, and WrapSearch pages it through
 * PageResults inherited from SearchController. The GET export loads getContingentReleaseList, a
 * separate call from the grid's list. It sends those rows to ReportGeneratorWeb.GetReportResult
 * along with an RDLC report name, a data set name and a page layout.
 */
using JALRINEX.Business;
using JALRINEX.Repository;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Cors;
using JALRINEX.Models.GridServerProcess;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data;

namespace JALRINEX.WebAPI.Controllers
{
    public class ContingentReleaseAndCloseApiController : SearchController
    {
        public IContingentLiability ContingentLiability { get; set; }
        public ContingentReleaseAndCloseApiController(IContingentLiability _contingentLiability)
        {
            this.ContingentLiability = _contingentLiability;
        }
        [HttpPut]
        public IHttpActionResult getContingentReleaseAndCloseInitiatedList(GridServerProcessingModel searchvalues)
        {
            var request = new SearchRequest();
            request.Draw = searchvalues.Draw;
            request.Start = searchvalues.Start;
            request.Length = searchvalues.Length;
            request.Columns = searchvalues.Columns;
            request.Order = searchvalues.Order;
            request.Search = searchvalues.Search;
            // ToList materializes the rows once, so the same rows feed both the filter and the
            // unfiltered count below.
            var initiated = this.ContingentLiability.getContingentQueueReleaseAndCloseInitiatedList().ToList();
            // request.Search is dereferenced for its Value, so the posted model must carry a
            // Search object.
            ContingentLiabilityQueueResponseModel response = WrapSearch(Filter(initiated, request.Search.Value).ToList(), request);
            // This overwrites the recordsTotal that WrapSearch set to the filtered count, so the
            // grid gets both figures. For example, 40 initiated rows with 6 matching the search
            // give recordsFiltered 6 and recordsTotal 40.
            response.recordsTotal = initiated.Count;
            return Ok(response);
        }

        [HttpGet]
        public HttpResponseMessage Export(string reportType)
        {
            IEnumerable<ContingentLiabilityQueueModel> results = this.ContingentLiability.getContingentReleaseList();
            // DeviceInfo asks for 10 by 10 inch pages with half-inch margins, except 0.3 inch at
            // the bottom; OutputFormat is left empty.
            return ReportGeneratorWeb.GetReportResult(new ReportExportModel
            {
                FileName = "Contingent Liability",
                ReportType = reportType,
                DataSetName = "dsContingent",
                ReportData = results,
                ReportName = "rptContingent.rdlc",
                DeviceInfo = "<DeviceInfo>" +
              "  <OutputFormat></OutputFormat>" +
              "  <PageWidth>10in</PageWidth>" +
              "  <PageHeight>10in</PageHeight>" +
              "  <MarginTop>0.5in</MarginTop>" +
              "  <MarginLeft>0.5in</MarginLeft>" +
              "  <MarginRight>0.5in</MarginRight>" +
              "  <MarginBottom>0.3in</MarginBottom>" +
              "</DeviceInfo>"
            });
        }

        /// <summary>
        /// Both counts are set to the number of rows passed in, so a caller that filtered first
        /// must correct recordsTotal itself.
        /// </summary>
        private static ContingentLiabilityQueueResponseModel WrapSearch(ICollection<ContingentLiabilityQueueModel> details, SearchRequest request)
        {
            return new ContingentLiabilityQueueResponseModel
            {
                data = PageResults(details, request),
                Draw = request.Draw,
                recordsFiltered = details.Count,
                recordsTotal = details.Count
            };
        }
        protected static IEnumerable<ContingentLiabilityQueueModel> Filter(IEnumerable<ContingentLiabilityQueueModel> results, string searchValue)
        {
            // A null or empty search returns the input unchanged. Otherwise the text is trimmed,
            // so a whitespace-only search becomes empty, and Contains("") matches every row with a
            // non-null text field.
            if (searchValue != "" && searchValue != null)
            {
                string searchText = searchValue.Trim();
                // Because && binds tighter than ||, each null check pairs with its own Contains
                // test. Matching is a case-sensitive substring test on each field's text, so
                // searching "150" finds a LiabilityAmount of 1500.00 as well as 150.00.
                return results.Where(p => p.ClientName != null && p.ClientName.Contains(searchText) == true
                 || p.Beneficiary != null && p.Beneficiary.Contains(searchText) == true
                 || p.ControlNumber != null && p.ControlNumber.Contains(searchText) == true
                 || string.Format("{0:MM/dd/yyyy}", p.IssueDate).Contains(searchText) == true && p.IssueDate != null
                 || p.LiabilityAmount.ToString().Contains(searchText) == true && p.LiabilityAmount != null
                 || p.TotalFee.ToString().Contains(searchText) == true && p.TotalFee != null
                 || string.Format("{0:MM/dd/yyyy}", p.ExpirationDate).Contains(searchText) == true && p.ExpirationDate != null
                 || p.CreatedByName != null && p.CreatedByName.Contains(searchText) == true);
            }
            else
            {
                return results;
            }
        }
    }
}
