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
    /// Controller for Phase II approvals, using the same IApproval service as Phase I.
    /// </summary>
    public class ApprovalIIApiController : ApiController
    {
        #region Properies

        public IApproval Approval;

        #endregion

        #region Constructor
        public ApprovalIIApiController(IApproval approval)
        {
            Approval = approval;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Get all the generated client for the Phase II Approved for the given filter criteria
        /// </summary>       
        /// <returns>Phase II approved client list</returns>
        public List<ApprovalPhaseIIModel> GetApprovalPhaseIIList()
        {
            return Approval.GetApprovalPhaseIIList().ToList();
        }


        /// <summary>
        /// Approve the Phase II, client gets ready for the final approval
        /// </summary>
        /// <param name="model">model contains all the approval information</param>
        /// <returns>Approve Phase II response</returns>
        public IHttpActionResult ApprovePhaseIIClient(ApprovalModel model)
        {
            // A failed model binding still answers HTTP 200. The client sees the failure only
            // through Status and the collected messages.
            if (ModelState.IsValid)
            {
                return Ok(Approval.SaveApprovalII(model));
            }
            return Ok(new ResponseModel
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (short) ActionStatus.Error
            });
        }
        #endregion
    }
}
