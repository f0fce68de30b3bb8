/*
 * Sends a stored document to the browser as a file download. The document is fetched by assignment
 * id through IDocument. When one exists, its bytes are sent with an attachment disposition that
 * carries the stored file name; when the service returns null, the action answers 404.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;
using JALRINEX.Models;
using JALRINEX.Business;

namespace JALRINEX.WebAPI.Controllers
{
    public class InvoiceDocumentDownloadApiController : ApiController
    {
       
        private IDocument Document { get; set; }
        public InvoiceDocumentDownloadApiController(IDocument document)
        {
            Document = document;
        }
        [HttpGet]
        public HttpResponseMessage DownloadFile(int id)
        {
            DocumentLiteModel model = Document.GetDocumentbyAssignmentId(id);
            if (model != null)
            {
            HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK);
            result.Content = new System.Net.Http.ByteArrayContent(model.FileData);
            // The attachment disposition makes browsers save the file rather than display it. The
            // content type is application/octet-stream whatever the stored file is.
            result.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
            result.Content.Headers.ContentDisposition.FileName = model.FileName;
            result.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
            return result;
            }
            return new HttpResponseMessage(HttpStatusCode.NotFound);
        }
    }
}
