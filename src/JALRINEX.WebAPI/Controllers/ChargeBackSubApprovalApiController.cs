/*
 * Returns the chargeback approval sub-list for a workflow rule through the injected IApproval.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ChargeBackSubApprovalApiController : ApiController
    {
        public IApproval Approval;
        public ChargeBackSubApprovalApiController(IApproval approval)
        {
            Approval = approval;
        }

        /// <summary>
        /// chargeBackType is optional; when it is left out of the query it reaches the business
        /// call as null.
        /// </summary>
        [HttpGet]
        public IEnumerable<ChargeBackApprovalListModel> GetChargeBackApprovalSubList(int workFlowRuleId, int? chargeBackType = null)
        {
            return Approval.GetChargeBackApprovalSubList(workFlowRuleId, chargeBackType);
        }
    }
}
