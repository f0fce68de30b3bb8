/*
 * Deletes a final approval on HTTP POST by handing the posted ApprovalModel to the approval
 * service and wrapping its result in a 200 response; no model validation runs here.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class 
        FinalApprovalDeleteApiController : ApiController
    {
        public IApproval Approval;
        public FinalApprovalDeleteApiController(IApproval approval)
        {
            Approval = approval;
        }

        [HttpPost]
        public IHttpActionResult DeleteClient_SubLoan(ApprovalModel approval)
        {
            return Ok(Approval.DeleteFinalApproval(approval));
        }
    }
}
