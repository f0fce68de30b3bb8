/*
 * Returns participant information for one participant and sub-loan setup pair, both ids bound from
 * the query string and passed to IParticipantSetup.
 */
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantInfoApiController : ApiController
    {
        public IParticipantSetup ParticipantSetup { get; set; }

        public ParticipantInfoApiController(IParticipantSetup participant)
        {
            ParticipantSetup = participant;
        }

        [HttpGet]
        public ParticipantInformationModel GetParticipantInfoById(int participantId, int subloanSetUpId)
        {
            return ParticipantSetup.GetParticipantInfoById(participantId, subloanSetUpId);
        }

    }
}
