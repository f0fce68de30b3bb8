/*
 * Serves the transaction report. A PUT returns footer figures for a filter, and a POST exports the
 * filtered rows as an Excel workbook or a PDF. The export wraps the service's DataTable in a
 * DataSet and writes the file bytes straight into the current ASP.NET HttpResponse, not into the
 * returned message.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Web;
using System.Web.Http;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ClosedXML.Excel;
using System.IO;

namespace JALRINEX.WebAPI.Controllers
{
    public class TransactionExportApiController : ApiController
    {
        public ITransactionReport Transaction;

        public TransactionExportApiController(ITransactionReport transaction)
        {
            Transaction = transaction;
        }
        [HttpPut]
        public TransactionReportFooterModel GetTransactionReportFooter(TransactionFilterModel reportFilter)
        {
            return Transaction.GetTransactionReportFooter(reportFilter);
        }


        [HttpPost]

        public HttpResponseMessage ExportTransactionReport(TransactionFilterModel reportFilter)
        {
            DataTable dt = Transaction.ExportTransactionReportDT(reportFilter);
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            // The single table is named TransactionReport before the DataSet is handed to the
            // Excel or PDF service method.
            ds.Tables[0].TableName = "TransactionReport";
            // Only the exact string "Excel" selects the workbook. Any other reportType, including
            // null, produces a PDF.
            if (reportFilter.reportType == "Excel")
            {
                XLWorkbook workbook = Transaction.ExportTransactionReportInExcel(ds);

                System.Web.HttpContext.Current.Response.Clear();
                System.Web.HttpContext.Current.Response.Buffer = true;
                System.Web.HttpContext.Current.Response.Charset = "";
                System.Web.HttpContext.Current.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                System.Web.HttpContext.Current.Response.AddHeader("content-disposition", "attachment;filename=" + "Transaction(" + DateTime.Now.ToShortDateString() + ").xlsx");

                

                // The workbook is saved to memory and then copied to the output. The headers set
                // above must be in place before Flush sends the body.
                using (MemoryStream MyMemoryStream = new MemoryStream())
                {
                    workbook.SaveAs(MyMemoryStream);
                    MyMemoryStream.WriteTo(System.Web.HttpContext.Current.Response.OutputStream);
                    workbook.Dispose();
                    System.Web.HttpContext.Current.Response.Flush();
                    System.Web.HttpContext.Current.Response.End();
                    MyMemoryStream.Flush();
                    MyMemoryStream.Close();
                }
            }
            else
            {
                // The page is A1 rotated to landscape, with 1pt left, right and bottom margins and
                // a 25pt top margin. PdfWriter sends the rendered document into the response
                // output stream.
                Document document = new Document(iTextSharp.text.PageSize.A1.Rotate(), 1f, 1f, 25f, 1f);
                PdfWriter.GetInstance(document, System.Web.HttpContext.Current.Response.OutputStream);
                Transaction.RenderTransactionReportInPDF(ds, document);
                System.Web.HttpContext.Current.Response.ContentType = "application/pdf";
                System.Web.HttpContext.Current.Response.AddHeader("content-disposition", "attachment; filename= Transaction(" + DateTime.Now.ToShortDateString() + ").pdf");
                System.Web.HttpContext.Current.Response.Flush();
                System.Web.HttpContext.Current.Response.End();
            }

            // Both branches end the response with Response.End, so the client receives the file
            // written above rather than this empty OK message.
            return Request.CreateResponse(HttpStatusCode.OK);

        }
    }
}
