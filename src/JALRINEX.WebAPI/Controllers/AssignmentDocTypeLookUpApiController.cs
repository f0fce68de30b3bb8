/*
 * Returns assignment document types as lookup entries on HTTP GET, forwarding to the injected
 * assignment service held behind a plain get/set property.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;
namespace JALRINEX.WebAPI.Controllers
{
    public class AssignmentDocTypeLookUpApiController : ApiController
    {
        private IAssignment assignement;
        public IAssignment Assignement
        {
            get
            {
                return assignement;
            }
            set
            {
                assignement = value;
            }
        }
        /// <summary>
        /// Sets the property rather than the field, though both end up holding the same injected
        /// service that the GET action reads.
        /// </summary>
        public AssignmentDocTypeLookUpApiController(IAssignment assignement)
        {
            this.Assignement = assignement;
        }

        [HttpGet]
        public IEnumerable<BaseLookup> GetAssignmentDocumentTypeLookUp()
        {
            return Assignement.GetAssignmentDocumentTypeLookUp();
        }
    }
}
