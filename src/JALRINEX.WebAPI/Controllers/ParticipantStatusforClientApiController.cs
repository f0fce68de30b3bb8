/*
 * Returns the ParticipantStatusSetupModel for one participant and client on HTTP GET, forwarding
 * both ids to the injected participant setup service; the controller derives from
 * BaseApiController.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;
namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantStatusforClientApiController : BaseApiController
    {
        private IParticipantSetup participantSetup;
        public IParticipantSetup ParticipantSetup
        {
            get { return participantSetup; }
            set { participantSetup = value; }
        }
        /// <summary>
        /// The participant setup service must be resolvable for this controller to be built.
        /// </summary>
        public ParticipantStatusforClientApiController(IParticipantSetup participant)
        {
            ParticipantSetup = participant;
        }

        [HttpGet]
        public ParticipantStatusSetupModel GetParticipantstatusforClient(int participantId,int clientId)
        {
            return ParticipantSetup.GetParticipantStatusforClient(participantId, clientId);
        }

    }
}
