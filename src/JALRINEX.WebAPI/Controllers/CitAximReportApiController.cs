/*
 * Lists CIT Axim report entries for a posted search model and downloads one stored report by id.
 * The download reads a document record from ICITAximReport and sends its bytes back as a file
 * attachment.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.IO;

using System.Net;
using System.Web.Http;
using System.Net.Http;
using System.Net.Http.Headers;

namespace JALRINEX.WebAPI.Controllers
{
    public class CitAximReportApiController : ApiController
    {
        public ICITAximReport CitAximReport { get; set; }
        public CitAximReportApiController(ICITAximReport citAximReport)
        {
            CitAximReport = citAximReport;
        }

        [HttpPost]
        public IEnumerable<CitAximListModel> GetAximReportList(CitAximReportSearchModel model)
        {
            return CitAximReport.GetAximReportList(model);
        }

        [HttpGet]
        public HttpResponseMessage GetAximReportById(int id)
        {
            // An id of zero or below answers 400 without calling the business layer. A null record
            // answers 404.
            if (id > 0)
            {
                DocumentLiteModel filedata = CitAximReport.GetAximReportById(id);
                if (filedata != null)
                {
                    HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK);
                    // The attachment disposition carries the record's FileName, and the
                    // octet-stream type marks the bytes as generic binary, so browsers treat the
                    // response as a download under that name.
                    result.Content = new ByteArrayContent(filedata.FileData);
                    result.Content.Headers.ContentDisposition =
                        new ContentDispositionHeaderValue("attachment")
                        {
                            FileName = filedata.FileName
                        };
                    result.Content.Headers.ContentType =
                        new MediaTypeHeaderValue("application/octet-stream");
                    return result;
                }
                else
                {
                    return new HttpResponseMessage(HttpStatusCode.NotFound);
                }
            }
            else
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
            }
        }
    }
}
