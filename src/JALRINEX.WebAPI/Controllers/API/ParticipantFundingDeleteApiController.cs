/*
 * Deletes a participant fund entry described by the posted ClientFundDeleteModel. The participant
 * funding service's result is wrapped in an HTTP 200 response whatever that result says.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantFundingDeleteApiController : ApiController
    {
        public IParticipantFunding ParticipantFunding {get;set;}
        public ParticipantFundingDeleteApiController(IParticipantFunding participantFunding)
        {
            ParticipantFunding = participantFunding;
        }

        [HttpPost]
        public IHttpActionResult DelPaticipantFund(ClientFundDeleteModel rec)
        {

            return Ok(ParticipantFunding.DeleteParticipantFund(rec));

        }
    }
}
