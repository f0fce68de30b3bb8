#region 

using JALRINEX.Business;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ClosedXML.Excel;


#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Master customer search grid and its Excel or PDF export. Paging comes from PageResults in
    /// the base class.
    /// </summary>
    public class MasterCustomerListApiController:SearchController
    {
        #region Properies

        public IMasterCustomerList MasterCustomerList { get; set; }

        #endregion

        #region Constructor
        public MasterCustomerListApiController(IMasterCustomerList masterCustomerList)
        {
            MasterCustomerList = masterCustomerList;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Used to get the Master Customer List containing customer detail for Master Customer Search Screen.
        /// </summary>
        /// <param name="cust">MasterCustomerSearchModel: This contains all the property of Filter which need to apply before getting master customer list in Master customer search Screen.</param>
        /// <returns>Returns Ok status along with Master Customer List Response Model containing Master Customer List for given criteria, sorted by given sorting order.</returns>
        [HttpPut]
        public IHttpActionResult GetMasterCustomerFilteredList(MasterCustomerSearchModel cust)
        {
            // Copies the grid's paging, sorting and search fields from the model into a
            // SearchRequest.
            var request = new SearchRequest()
            {
                Draw = cust.Draw,
                Start = cust.Start,
                Length = cust.Length,
                Columns = cust.Columns,
                Order = cust.Order,
                Search = cust.Search
            };
            // The full filtered list is fetched first, then paged in memory.
            var data = WrapSearch(MasterCustomerList.GetMasterCustomerList(cust).ToList(), request);

            return Ok(data);
        }

        /// <summary>
        /// Used to filter the result.
        /// </summary>
        /// <param name="details">ICollection<MasterCustomerListModel>: This is the result which is to be filtered.</param>
        /// <param name="request">SearchRequest is the filter which will apply to the detail.</param>
        /// <returns>Returns the result in form of  MasterCustomerListResponseModel.</returns>
        private static MasterCustomerListResponseModel WrapSearch(ICollection<MasterCustomerListModel> details, SearchRequest request)
        {
            // Draw is echoed back unchanged. Both record counts are the full list size. For
            // example, 250 matches with Length 25 give 25 rows in data and both counts set to 250.
            return new MasterCustomerListResponseModel
            {
                data = PageResults(details, request),
                Draw = request.Draw,
                recordsFiltered = details.Count,
                recordsTotal = details.Count
            };
        }

        /// <summary>
        /// Used to export the Master Customer Search Record in form of excel or PDF.
        /// </summary>
        /// <param name="cust">MasterCustomerSearchModel: This is the Filter which will apply while exporting. For instance, it contains value
        /// like client, City, FirstName, LastName, Phone, State and AccountExecutive etc</param>
        /// <returns>Returns the Http Response Message after exporting report.</returns>
        [HttpPost]
        public HttpResponseMessage ExportMasterCustomer(MasterCustomerSearchModel cust)
        {           
            // An invalid model skips the export and answers a plain 200 with no file.
            if (ModelState.IsValid)
            {
                var dt = MasterCustomerList.ExportMasterCustomerReportDT(cust);

                DataSet objDS = new DataSet();

                objDS.Tables.Add(dt);

                objDS.Tables[0].TableName = "MasterCustomerList";

                // Only the exact text "Excel" selects the spreadsheet. Any other value produces a
                // PDF.
                if (cust.reportType == "Excel")
                {
                    var workbook =
                       MasterCustomerList.ExportMasterCustomerInExcel(objDS);

                    // Clearing and then buffering keeps anything written earlier from preceding
                    // the workbook bytes.
                    HttpContext.Current.Response.Clear();

                    HttpContext.Current.Response.Buffer = true;

                    HttpContext.Current.Response.Charset = "";

                    HttpContext.Current.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

                    // The date format depends on the server culture, so the file name may contain
                    // '/' characters.
                    HttpContext.Current.Response.AddHeader("content-disposition", "attachment;filename=MasterCustomerList(" + DateTime.Now.ToShortDateString() + ").xlsx");

                    using (MemoryStream myMemoryStream = new MemoryStream())
                    {
                        workbook.SaveAs(myMemoryStream);

                        myMemoryStream.WriteTo(HttpContext.Current.Response.OutputStream);

                        HttpContext.Current.Response.Flush();

                        // Response.End stops the request here, so the final return is not reached
                        // after an export.
                        HttpContext.Current.Response.End();
                    }
                }
                else
                {
                    // Uses an A1 page turned to landscape, with 1-point left, right and bottom
                    // margins and a 25-point top margin.
                    Document doc = new Document(PageSize.A1.Rotate(), 1, 1, 25, 1);

                    // The writer streams the pages straight into the response output as the
                    // document is rendered.
                    PdfWriter.GetInstance(doc, HttpContext.Current.Response.OutputStream);

                    MasterCustomerList.RenderMasterCustomerInPDF(objDS, doc);

                    // The headers are set after rendering. This relies on the response still being
                    // buffered at this point.
                    HttpContext.Current.Response.ContentType = "application/pdf";

                    HttpContext.Current.Response.AddHeader("content-disposition", "attachment; filename= MasterCustomerList (" + DateTime.Now.ToShortDateString() + ").pdf");

                    HttpContext.Current.Response.Flush();

                    HttpContext.Current.Response.End();
                }
            }
            return Request.CreateResponse(HttpStatusCode.OK);
        }
        #endregion
    }
}
