#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    public class ApprovalIApiController : ApiController
    {
        #region Properies

        public IApproval Approval;

        #endregion

        #region Constructor
        public ApprovalIApiController(IApproval approval)
        {
            Approval = approval;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Get all the generated clients for the Phase I approval with the given filter criteria
        /// </summary>       
        /// <returns>Phase I approval list</returns>
        public List<ApprovalPhaseIModel> GetApprovalPhaseIList()
        {
            return Approval.GetApprovalPhaseIList().ToList();
        }

        /// <summary>
        /// Approved for Phase I, ready for the final approval
        /// </summary>
        /// <param name="model">Model contains all the details of the approval</param>
        /// <returns>Approve Phase I response</returns>        
        public IHttpActionResult ApprovePhaseIClient(ApprovalModel model)
        {
            // Invalid input never reaches Approval.Save. The errors still come back inside an Ok
            // (HTTP 200) response with Error status, so callers must check Status.
            if (ModelState.IsValid)
            {
                return Ok(Approval.Save(model));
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
