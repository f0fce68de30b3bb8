/*
 * Serves the ERS_C01 report as a paged grid and as an Excel or PDF download. The PUT validates the
 * filter model, copies its grid fields into a SearchRequest and wraps the full result list with
 * WrapSearch, which pages it through PageResults from SearchController. The POST fetches the
 * report as a DataTable and places it in a DataSet named for the report. It then writes either a
 * ClosedXML workbook or an iTextSharp PDF straight to HttpContext.Current.Response instead of
 * returning content through Web API.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Cors;
using JALRINEX.Models.GridServerProcess;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Data;
using JALRINEX.Common;
using System.Web;

namespace JALRINEX.WebAPI.Controllers
{
    public class ERS_C01ReportApiController : SearchController
    {
        public IERS_C01Report ERS_C01Report { get; set; }
        public ERS_C01ReportApiController(IERS_C01Report eRS_C01Report)
        {
            ERS_C01Report = eRS_C01Report;
        }
        [HttpPut]
        public IHttpActionResult GetERS_C01Report(ERS_C01ReportModel filters)
        {
            if (ModelState.IsValid)
            {
                var request = new SearchRequest();
                request.Draw = filters.Draw;
                request.Start = filters.Start;
                request.Length = filters.Length;
                request.Columns = filters.Columns;
                request.Order = filters.Order;
                request.Search = filters.Search;
                // No text filter runs before paging here, so recordsFiltered and recordsTotal both
                // equal the full list size.
                ERS_C01ReportListResponseModel response = WrapSearch(ERS_C01Report.GetERS_C01Report(filters).ToList(), request);
                return Ok(response);
            }
            else
            {
                return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
            }
        }

        private static ERS_C01ReportListResponseModel WrapSearch(ICollection<ERS_C01ReportListModel> details, SearchRequest request)
        {
            return new ERS_C01ReportListResponseModel
            {
                data = PageResults(details, request),
                Draw = request.Draw,
                recordsFiltered = details.Count,
                recordsTotal = details.Count
            };
        }

        [HttpPost]
        public HttpResponseMessage ExportERS_C01Report(ERS_C01ReportModel reportFilter)
        {
            DataTable dt = ERS_C01Report.ExportERS_C01ReportDT(
                reportFilter
               );
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.Tables.Add(dt);
            // Naming the table sets the name that the Excel and PDF export methods see on the
            // DataSet's only table.
            ds.Tables[0].TableName = "ERS_C01Report";

            // Only the exact, case-sensitive value "Excel" selects the workbook; any other
            // reportType, including null, produces a PDF.
            if (reportFilter.reportType == "Excel")
            {
                XLWorkbook wb = ERS_C01Report.ExportERS_C01ReportDTInExcel(ds);
                // Clearing and buffering the response before writing keeps earlier buffered output
                // out of the file. The attachment name carries today's date in the current
                // culture's short date format.
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.Buffer = true;
                HttpContext.Current.Response.Charset = "";
                HttpContext.Current.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                HttpContext.Current.Response.AddHeader("content-disposition", "attachment;filename=ERS_C01(" + DateTime.Now.ToShortDateString() + ").xlsx");

                using (MemoryStream MyMemoryStream = new MemoryStream())
                {
                    // The workbook is saved to memory first and then copied to the output stream.
                    // Flush then sends it, and Response.End ends request processing.
                    wb.SaveAs(MyMemoryStream);
                    MyMemoryStream.WriteTo(HttpContext.Current.Response.OutputStream);
                    MyMemoryStream.Close();
                    HttpContext.Current.Response.Flush();
                    HttpContext.Current.Response.End();
                }
            }
            else
            {
                // The page is A1 turned to landscape, with margins of 1 point except 25 at the
                // top. The writer must be attached to the output stream before rendering adds
                // content to Doc.
                iTextSharp.text.Document Doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A1.Rotate(), 1, 1, 25, 1);
                iTextSharp.text.pdf.PdfWriter.GetInstance(Doc, HttpContext.Current.Response.OutputStream);
                this.ERS_C01Report.RenderERS_C01ReportInPDF(ds, Doc);
                // The content type and attachment name are set here, after rendering has written
                // the PDF into the output stream.
                HttpContext.Current.Response.ContentType = "application/pdf";
                HttpContext.Current.Response.AddHeader("content-disposition", "attachment; filename= ERS_C01(" + DateTime.Now.ToShortDateString() + ").pdf");
                HttpContext.Current.Response.Flush();
                HttpContext.Current.Response.End();
            }
            // The file has already been written to the raw response, so this OK message carries no
            // content of its own.
            return Request.CreateResponse(HttpStatusCode.OK);

        }
    }
}
