#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Document endpoints for client approval. The IDocument dependency is private and set only
    /// through the constructor.
    /// </summary>
    public class ClientApprovalDocumentApiController : ApiController
    {
        #region Properies

        private IDocument Document { get; set; }

        #endregion

        #region Constructor
        public ClientApprovalDocumentApiController(IDocument document)
        {
            Document = document;
        }
		#endregion

        #region Methods

        /// <summary>
        /// Get client document list
        /// </summary>
        /// <param name="clientSetupId">Selected Client Id</param>
        /// <returns>Document Lists for client</returns>
        [HttpGet]
        public List<DocumentGridModel> GetApprovalDocument(int clientSetupId)
        {
            return Document.GetClientApprovalDocumentList(clientSetupId).ToList();
        }
        /// <summary>
        /// Save Documents for client
        /// </summary>
        /// <param name="model">Document model</param>
        /// <returns>Success response</returns>
        [HttpPost]
        public IHttpActionResult Post(DocumentModel model)
        {
            // ModelState is not checked here. The bound model goes straight to Document.Save.
            return Ok(Document.Save(model));
        }
        /// <summary>
        /// Delete document
        /// </summary>
        /// <param name="model">Model</param>
        /// <returns>Success response</returns>
        [HttpPut]
        public IHttpActionResult Delete(DeleteBaseModel model)
        {
            // This action is bound to PUT, not DELETE, so DeleteBaseModel is read from the request
            // body.
            return Ok(Document.Delete(model));
        }
        #endregion
    }
}
