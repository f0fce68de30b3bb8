/*
 * Serves the first approval step for participant funding: GET lists the fundings awaiting it, and
 * POST approves using a validated ApprovalModel. Both go through the injected participant funding
 * service.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantFundingApprovalIController : ApiController
    {
        public IParticipantFunding ParticipantFunding { get; set; }
        public ParticipantFundingApprovalIController(IParticipantFunding participantFunding)
        {
            ParticipantFunding = participantFunding;
        }

        [HttpGet]
        public List<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalI()
        {
            // The service's sequence is copied into a List before serialization.
            return ParticipantFunding.GetParticipantFundingforApprovalI().ToList();
        }

        [HttpPost]
        public IHttpActionResult Post(ApprovalModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(ParticipantFunding.ApproveParticipantFundingI(model));
            }
            else
            {
                // Invalid input still returns status 200, with a Fail ResponseModel listing the
                // model-state errors.
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });

            }
        }
    }
}
