/*
 * Serves batch order transmission data over Web API. One GET lists batch order records from the
 * business layer, and another returns one stored file's bytes as a download. The download checks
 * the name first, then asks the business layer for the file. It answers 404 when the name is blank
 * or when no file is found.
 */
using JALRINEX.Business;
using JALRINEX.WebAPI;
using JALRINEX.Models;
using log4net;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class BatchOrderTransmissionApiController : ApiController
    {
        public IBatchOrderTransmission BatchOrderTransmission { get; set; }

        public BatchOrderTransmissionApiController(IBatchOrderTransmission batchOrderTransmission)
        {
            BatchOrderTransmission = batchOrderTransmission;
        }

        /// <summary>
        /// For get List of Batch Order list
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public IEnumerable<BatchOrderTransmissionModel> GetBatchOrderList()
        {
            return BatchOrderTransmission.GetBatchOrderList();
        }

        /// <summary>
        /// For get File Details By File Name
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetBatchOrderFileByName(string fileName)
        {
            // Null, empty or whitespace-only names skip the lookup and fall through to the 404 at
            // the end.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                DocumentLiteModel fileData = BatchOrderTransmission.GetBatchOrderFileByName(fileName);
                if (fileData != null)
                {
                    var httpResult = new HttpResponseMessage(HttpStatusCode.OK)
                    {
                        Content = new ByteArrayContent(fileData.FileData)
                    };
                    // An attachment disposition carrying the stored file name makes browsers save
                    // the file rather than display it.
                    httpResult.Content.Headers.ContentDisposition =
                        new ContentDispositionHeaderValue("attachment")
                        {
                            FileName = fileData.FileName
                        };
                    // The content type is the generic binary type, whatever the file's real
                    // format.
                    httpResult.Content.Headers.ContentType =
                        new MediaTypeHeaderValue("application/octet-stream");

                    return httpResult;
                }
                else { return new HttpResponseMessage(HttpStatusCode.NotFound); }
            }
            return new HttpResponseMessage(HttpStatusCode.NotFound);
        }
    }
}
