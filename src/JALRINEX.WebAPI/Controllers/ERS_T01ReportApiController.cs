/*
 * Serves the ERS_T01 report both as on-screen data and as an Excel or PDF download. The search
 * validates the model first and returns the service result inside a ResponseModel. The export gets
 * a DataTable from IERS_T01Report and places it in a DataSet. It then writes the file directly
 * into the current ASP.NET response instead of building an HttpResponseMessage, with the service
 * filling either a ClosedXML workbook or an iTextSharp document.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Data;
using System.IO;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace JALRINEX.WebAPI.Controllers
{
    public class ERS_T01ReportApiController : ApiController
    {
        public IERS_T01Report ERS_T01Report { get; set; }

        public ERS_T01ReportApiController(IERS_T01Report eRS_T01Report)
        {
            ERS_T01Report = eRS_T01Report;
        }

        [HttpPut]
        public IHttpActionResult GetERS_T01Report(ERS_T01ReportModel filters)
        {
            // Invalid input still returns 200; Status set to Fail plus the collected error
            // messages tell the client what went wrong.
            if(ModelState.IsValid)
            {
                return Ok(new ResponseModel { ResponseObject = this.ERS_T01Report.GetERS_T01Report(filters), Status = (int)Status.Success });
            }
            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
        }

        [HttpPost]
        public HttpResponseMessage ExportERS_T01Report (ERS_T01ReportModel reportFilter)
        {
            DataTable dataTableRecord = this.ERS_T01Report.ExportERS_T01ReportDT(reportFilter);
                 
                DataSet dataSetRecord = new DataSet();
                dataSetRecord.Tables.Add(dataTableRecord);
                // The table is renamed to ERS_T01Report before the DataSet reaches the service's
                // Excel and PDF helpers.
                dataSetRecord.Tables[0].TableName = "ERS_T01Report";

           
                //Excel file save as binary

                if (reportFilter.reportType == "Excel")
                {
                    XLWorkbook wb = this.ERS_T01Report.ExportERS_T01ReportDTInExcel(dataSetRecord);
                    HttpContext.Current.Response.Clear();
                    HttpContext.Current.Response.Buffer = true;
                    HttpContext.Current.Response.Charset = "";
                    HttpContext.Current.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // The file name carries today's short date string, so its format follows the
                    // server's culture.
                    HttpContext.Current.Response.AddHeader("content-disposition", "attachment;filename=ERS_TOneReport(" + DateTime.Now.ToShortDateString() + ").xlsx");

                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The workbook is saved to memory first, then copied to the response
                        // output stream and disposed.
                        wb.SaveAs(ms);
                        ms.WriteTo(HttpContext.Current.Response.OutputStream);
                        wb.Dispose();
                        HttpContext.Current.Response.Flush();
                        HttpContext.Current.Response.End();
                    }
                }
                else
                {
                    // An A1 page turned to landscape, with left, right and bottom margins of 1
                    // point and a 25 point top margin.
                    Document document = new Document(PageSize.A1.Rotate(), 1f, 1f, 25f, 1f);
                    // The writer is attached to the response stream before the service adds
                    // content to the document, so the rendered PDF goes straight to the client.
                    PdfWriter.GetInstance(document, HttpContext.Current.Response.OutputStream);


                    this.ERS_T01Report.RenderERS_T01ReportInPDF(dataSetRecord,document);

                    HttpContext.Current.Response.ContentType = "application/pdf";
                    HttpContext.Current.Response.AddHeader("content-disposition", "attachment; filename= ERS_TOneReport(" + DateTime.Now.ToShortDateString() + ").pdf");
                    HttpContext.Current.Response.Flush();
                    HttpContext.Current.Response.End();
                }

            return Request.CreateResponse(System.Net.HttpStatusCode.OK);
        }
    }
}
