/*
 * Serves the NOA report screen: filter lookups, a paged grid list and an export. For the list, the
 * whole search model goes to INOAReport, the grid's paging and ordering are copied into a
 * SearchRequest, and the inherited PageResults cuts out the page. For the export, the same model
 * goes to the service, and ReportGeneratorWeb turns its report description into a file response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using JALRINEX.Models.GridServerProcess;
using JALRINEX.Models;
using JALRINEX.Business;
using JALRINEX.Extensions;

namespace JALRINEX.WebAPI.Controllers
{
    public class NOAReportApiController : SearchController
    {
        /// <summary>
        /// dependency injection
        /// </summary>
        public INOAReport NOAReport { get; set; }
        public NOAReportApiController(INOAReport noaReport)
        {
            NOAReport = noaReport;
        }

        /// <summary>
        /// Get NOA Look Up
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ResultModel getNOALookUps()
        {
            return NOAReport.getNOALookUps();
        }

        /// <summary>
        /// Get NOA report 
        /// </summary>
        /// <param name="searchvalues"></param>
        /// <returns></returns>
        [HttpPut]
        public IHttpActionResult GetNOAReportList(NOAReportModel searchvalues)
        {
            // The search model plays two roles: its filters go to the service, and its grid fields
            // build the paging request.
            SearchRequest request = new SearchRequest
            {
                Draw = searchvalues.Draw,
                Start = searchvalues.Start,
                Length = searchvalues.Length,
                Columns = searchvalues.Columns,
                Order = searchvalues.Order,
                Search = searchvalues.Search
            };

           
            // ToList loads the rows into memory so WrapSearch can count them and PageResults can
            // page them.
            var noaReportModel = WrapSearch(NOAReport.GetNOAReportList(searchvalues).ToList(), request);
            return Ok(noaReportModel);
        }

        /// <summary>
        /// Export NOA Report
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        [HttpPost]
        public HttpResponseMessage ExportNOAReport(NOAReportModel search)
        {
            // The export uses the same filters as the list but ignores the paging, and passes the
            // service result to ReportGeneratorWeb unchanged.
            var result = NOAReport.ExportNOAReport(search);
            return ReportGeneratorWeb.GetReportResult(result, null);

        }

        #region private methods
        private static NOAReportResponseModel WrapSearch(ICollection<NOAReportListModel> details, SearchRequest request)
        {
            return new NOAReportResponseModel
            {
                data = PageResults(details, request),
                Draw = request.Draw,
                recordsFiltered = details.Count,
                recordsTotal = details.Count,
            };
        }
        #endregion
    }
}
