/*
 * Sends a stored document to the caller as a file download. The id is looked up through the
 * injected IDocument service; a found document becomes an OK response whose body is its file
 * bytes, and a missing one yields 404.
 */
#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    public class DocumentDownloadApiController : ApiController
    {
        #region Properies

        private IDocument Document { get; set; }

        #endregion

        #region Constructor
        public DocumentDownloadApiController(IDocument document)
        {
            Document = document;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Downloads the Document corresponding to the provided Identifier
        /// </summary>
        [HttpGet]
        public HttpResponseMessage DownloadFile(int id)
        {
            DocumentLiteModel document = Document.GetDocumentbyId(id);
            // A null result from the service is the only not-found case checked here.
            if (document != null)
            {
                // Construct the response message to invoke an automatic download of the file
                var httpResponseMessage = new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new ByteArrayContent(document.FileData)
                };
                // The attachment disposition with the stored FileName makes browsers save the body
                // under that name instead of displaying it.
                httpResponseMessage.Content.Headers.ContentDisposition = new 
                                       ContentDispositionHeaderValue("attachment")
                {
                    FileName = document.FileName
                };

                // Every file is sent as generic binary, whatever its real type.
                httpResponseMessage.Content.Headers.ContentType = new 
                                   MediaTypeHeaderValue("application/octet-stream");
                return httpResponseMessage;
            }
            // No body is attached when no document matched the id.
            return new HttpResponseMessage(HttpStatusCode.NotFound);
        }
        #endregion


    }
}
