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
    /// Final approval tab: lists the clients awaiting final approval and approves them.
    /// </summary>
    public class FinalApprovalApiController : ApiController
    {
        #region Properies

        public IApproval Approval;

        #endregion

        #region Constructor
        public FinalApprovalApiController(IApproval approval)
        {
            Approval = approval;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Get all the client generated for the given filter in final approval tab
        /// </summary>       
        /// <returns>Final approval list</returns>
        [HttpGet]
        public List<FinalApprovalModel> GetFinalApprovalList()
        {
            return Approval.GetFinalApprovalList().ToList();
        }

        /// <summary>
        /// Approves a client for second level and final approval
        /// </summary>
        /// <param name="approval">Client model</param>
        /// <returns>Success response</returns>
        public IHttpActionResult ApproveClient(ApprovalModel approval)
        {
            return Ok(Approval.SaveFinal(approval));
        }
        #endregion
    }
}
