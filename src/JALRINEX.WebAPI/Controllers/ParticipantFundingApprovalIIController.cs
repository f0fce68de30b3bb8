/*
 * Serves the second approval step for participant funding: GET lists the fundings awaiting it, and
 * POST sends a whole collection of ParticipantFundingApprovalIIModel records to the service in one
 * call.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantFundingApprovalIIController : ApiController
    {
        public IParticipantFunding ParticipantFunding { get; set; }
        public ParticipantFundingApprovalIIController(IParticipantFunding participantFunding)
        {
            ParticipantFunding = participantFunding;
        }

        [HttpGet]
        public List<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII()
        {
            return ParticipantFunding.GetParticipantFundsforApprovalII().ToList();
        }

        [HttpPost]
        public IHttpActionResult Post(IEnumerable<ParticipantFundingApprovalIIModel> model)
        {
            // Validation covers the bound collection as a whole, so if any item fails, nothing is
            // sent to the service.
            if (ModelState.IsValid)
            {
                return Ok(ParticipantFunding.FundingApprovalII(model));
            }
            else
            {
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });

            }
        }
    }
}
