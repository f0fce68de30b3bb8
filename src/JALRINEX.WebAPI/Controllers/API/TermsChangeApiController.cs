/*
 * Returns the term change approval list over GET. Over POST it passes a TermsChangeUpdateModel to
 * AppOrDelTermsChange and returns the approval service's result unchanged in HTTP 200.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class TermsChangeApiController : ApiController
    {
        /// <summary>
        /// This class is used to manage the terms change approval api action method
        /// </summary>
        public IApproval Approval ;
        public TermsChangeApiController(IApproval approval)
        {
            Approval = approval;
        }
        [HttpGet]
        public IEnumerable<TermChangeApprovalListModel> GetTermChangeApprovalList()
        {
            return Approval.GetTermChangeApprovalList();
        }

        [HttpPost]
        public IHttpActionResult AppOrDelTermsChange(TermsChangeUpdateModel rec)
        {
            return Ok(Approval.AppOrDelTermsChange(rec));
        }
    }
}
