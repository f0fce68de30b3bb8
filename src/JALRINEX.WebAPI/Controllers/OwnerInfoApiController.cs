namespace JALRINEX.WebAPI.Controllers
{
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Owner Info controller.
    /// </summary>
    public class OwnerInfoApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the OwnerInfo.
        /// </summary>
        private IOwnerInfo OwnerInfo { get; set; }

        /// <summary>
        /// Constructor for Owner Info Controller.
        /// </summary>
        /// <param name="ownerInfo">IOwnerInfo model object.</param>
        public OwnerInfoApiController(IOwnerInfo ownerInfo)
        {
            // The property is private and set only here, so a dependency resolver must supply
            // IOwnerInfo.
            this.OwnerInfo = ownerInfo;
        }

        /// <summary>
        /// API call to SAVE Owner Info Model.
        /// </summary>
        /// <param name="model">Owner Info model.</param>
        /// <returns>Result Model of OwnerInfoModel</returns>
        [HttpPost]
        public IHttpActionResult SaveOwnerInfo(OwnerInfoModel model)
        {
            if (ModelState.IsValid)
            {
                // Save runs only when binding and data-annotation validation succeeded.
                return (Ok(OwnerInfo.Save(model)));
            }

            // Invalid input returns HTTP 200 with a Fail ResponseModel.
            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }

        /// <summary>
        /// To call Save function in service layer from client contact.
        /// </summary>
        /// <param name="model">Client Contact model.</param>
        /// <returns>Result Model.</returns>
        [HttpPut]
        public IHttpActionResult SaveCientContact(ClientContactModel model)
        {
            if (ModelState.IsValid)
            {
                // The data annotations on ClientContactModel decide whether the owner update runs.
                return (Ok(OwnerInfo.UpdatefromClientContact(model)));
            }

            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }

        /// <summary>
        /// Getting Owner info List.
        /// </summary>
        /// <param name="clientId">int clientId</param>
        /// <returns>ResultModel list Owner Info</returns>
        [Route("api/OwnerInfoApi/GetOwnerInfoList")]
        [HttpGet]
        public ResultModel GetOwnerInfoList(int clientId)
        {
            // Served at the fixed attribute route, with clientId taken from the query string.
            return this.OwnerInfo.GetOwnerInfoList(clientId);
        }

        /// <summary>
        /// API call to DELETE OwnerInfo model.
        /// </summary>
        /// <param name="model">OwnerInfoModel model.</param>
        /// <returns>Result Model of OwnerInfoModel.</returns>
        [HttpDelete]
        public IHttpActionResult Delete(OwnerInfoModel model)
        {
            // The model binds from the body even on DELETE, and only its Id is used.
            return Ok(OwnerInfo.Delete(model.Id));
        }

        /// <summary>
        /// To Download the file from Database.
        /// </summary>
        /// <param name="id">int id</param>
        /// <returns>Http Response Message</returns>
        [Route("api/OwnerInfoApi/DownloadFile")]
        [HttpGet]
        public HttpResponseMessage DownloadFile(int id)
        {
            // The 200 response is built up front but returned only when a document is found.
            var result = new HttpResponseMessage(HttpStatusCode.OK);
            var document = OwnerInfo.GetDocumentById(id);
            if (document != null)
            {
                result.Content = new ByteArrayContent(document.FileData);
                // An attachment disposition makes browsers save the file under the stored FileName
                // instead of displaying it.
                result.Content.Headers.ContentDisposition =
                    new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment")
                    {
                        FileName = document.FileName
                    };
                // A generic binary type, so clients do not try to interpret the content.
                result.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                return result;
            }
            else
            {
                // An unknown id yields a 404 with no body.
                return new HttpResponseMessage(HttpStatusCode.NotFound);
            }
        }
    }
}
