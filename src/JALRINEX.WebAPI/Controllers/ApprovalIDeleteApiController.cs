/*
 * Takes a posted approval and asks the injected IApproval service to delete its final approval.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Security;

namespace JALRINEX.WebAPI.Controllers
{
    public class ApprovalIDeleteApiController : ApiController
    {
        //dependency injection
        public IApproval Approval;

        public ApprovalIDeleteApiController(IApproval approval)
        {
            Approval = approval;
        }
        #region HttpPost

        [HttpPost]
        public IHttpActionResult DeleteApproval(ApprovalModel approval)
        {
            // The service result is returned unchanged with a 200 status, so the client must read
            // success or failure from that result.
            return Ok(Approval.DeleteFinalApproval(approval));
        }
        #endregion

    }
}
