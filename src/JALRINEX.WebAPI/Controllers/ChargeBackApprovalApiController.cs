/*
 * Lists charge-backs awaiting approval and approves or deletes them through the injected approval
 * service, and builds a charge-back type lookup from the ChargeBackType enum.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Models.GridServerProcess;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ChargeBackApprovalApiController : ApiController
    {
        public IApproval Approval;
        public ChargeBackApprovalApiController(IApproval approval)
        {
            Approval = approval;
        }

        /// <summary>
        /// chargeBackType is optional; when the query string omits it, null is passed on to the
        /// service.
        /// </summary>
        [HttpGet]
        public IEnumerable<ChargeBackApprovalOverallListModel> GetChargeBackApprovalOverallList(int workFlowRuleId, int? chargeBackType = null)
        {
            return Approval.GetChargeBackApprovalOverallList(workFlowRuleId, chargeBackType);
        }

        [HttpPost]
        public IHttpActionResult AppOrDelClientChargeBacks(ChargeBackApproveDeleteModel rec)
        {
            return Ok(Approval.AppOrDelClientChargeBacks(rec));
        }

        [HttpGet]
        public IEnumerable<BaseLookup> GetChargeBackTypeList()
        {
            // Each enum member becomes one entry holding its GetDescription text and its numeric
            // value as a string, so a member with underlying value 2 yields value "2".
            return Enum.GetValues(typeof(GlobalEnums.ChargeBackType)).Cast<GlobalEnums.ChargeBackType>().Select(x => new BaseLookup
            {
                text = x.GetDescription(),
                value = Convert.ToInt32(x).ToString()
            });
        }        
    }
}
