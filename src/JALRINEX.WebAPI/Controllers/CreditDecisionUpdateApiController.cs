/*
 * Serves credit decision update data over Web API. One action lists credit decision records from
 * the business layer, and a GET returns one stored file's bytes as a download. The download checks
 * the name, asks the business layer for the file, and answers 404 when the name is blank or
 * nothing is found.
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
    public class CreditDecisionUpdateApiController : ApiController
    {
        public ICreditDecisionUpdate CreditDecisionUpdate { get; set; }

        public CreditDecisionUpdateApiController(ICreditDecisionUpdate creditDecisionUpdate)
        {
            CreditDecisionUpdate = creditDecisionUpdate;
        }

        /// <summary>
        /// For get List of Credit Decision list
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public IEnumerable<CreditDecisionUpdateModel> GetCreditDecisionList()
        {
            // Although bound to POST, this action takes no input and simply returns the list from
            // the business layer.
            return CreditDecisionUpdate.GetCreditDecisionUpdateList();
        }

        /// <summary>
        /// For get File Details By File Name
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetCreditDecisionFileByName(string fileName)
        {
            // Null, empty or whitespace-only names skip the lookup and fall through to the 404 at
            // the end.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                DocumentLiteModel fileData = CreditDecisionUpdate.GetCreditDecisionUpdateFileByName(fileName);
                if (fileData != null)
                {
                    var httpResult = new HttpResponseMessage(HttpStatusCode.OK)
                    {
                        Content = new ByteArrayContent(fileData.FileData)
                    };
                    // An attachment disposition carrying the stored file name makes browsers save
                    // the file; the content type is always generic binary.
                    httpResult.Content.Headers.ContentDisposition =
                        new ContentDispositionHeaderValue("attachment")
                        {
                            FileName = fileData.FileName
                        };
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
