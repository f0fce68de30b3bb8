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
    /// Saves documents and lists them for entities such as customers and clients.
    /// </summary>
    public class DocumentApiController : ApiController
    {
        #region Properties

        private IDocument Document { get; set; }

        #endregion

        #region Constructor
        public DocumentApiController(IDocument document)
        {
            Document = document;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Used to save the document for certain entities like Customer,Client etc.
        /// </summary>
        /// <param name="model">DocumentModel: This contains the detail regarding Document like file type,file size etc.</param>
        /// <returns>Returns the Ok status along with success message.</returns>
        [HttpPost]      
        public IHttpActionResult SaveDocuments(DocumentModel model)
        {
            // Only a valid model reaches Document.Save. Otherwise the errors return in an HTTP 200
            // response with Error status.
            if (ModelState.IsValid)
            {
                return Ok(Document.Save(model));
            }
            return Ok(new ResponseModel
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (short) ActionStatus.Error
            });
        }

        /// <summary>
        /// Used to Get the list of documents.
        /// </summary>
        /// <param name="DocumentTypeValue">int: This is the value of DocumentTypeValue with which list of document.which need to extract</param>
        /// <param name="DocumentTypeId">int: This is the value of DocumentTypeValue with which list of document which need to extract for particular entity like Client,Customer etc.</param>
        /// <returns>Returns the list of Document.</returns>
        [HttpGet]
        public List<DocumentGridModel> GetDocumentsList(int DocumentTypeValue, int DocumentTypeId)
        {
            // The argument order must stay DocumentTypeValue and then DocumentTypeId, because both
            // are ints and a swap would still compile.
            return Document.GetDocumentList(DocumentTypeValue, DocumentTypeId).ToList();
        }

        #endregion


    }
}
