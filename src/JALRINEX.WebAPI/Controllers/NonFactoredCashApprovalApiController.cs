/*
 * Approves non-factored cash on POST and deletes it on PUT, each passing a validated ApprovalModel
 * to the on-account cash service.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class NonFactoredCashApprovalApiController : ApiController
    {
        public IApproval Approval;
        public IClientOnAccountCash OnAccountCash;

        public NonFactoredCashApprovalApiController(IApproval approval, IClientOnAccountCash onAccountCash)
        {
            Approval = approval;
            OnAccountCash = onAccountCash;
        }

        [HttpPost]
        public IHttpActionResult ApproveNonFactoredCash(ApprovalModel approvalModel)
        {
            if (ModelState.IsValid)
            {
                return Ok(OnAccountCash.ApproveNonFactoredCash(approvalModel));
            }
            // Reached only when validation fails: the caller gets status 200 with a Fail
            // ResponseModel whose Message lists the model-state errors.
            return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });
        }

        [HttpPut]
        public IHttpActionResult DeleteNonFactoredCash(ApprovalModel approvalModel)
        {
            if (ModelState.IsValid)
            {
                return Ok(OnAccountCash.DeleteNonFactoredCash(approvalModel));
            }
            // Uses the same validation fallback as the approve action, so both verbs report bad
            // input in one response shape.
            return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });
        }

    }
}
