/*
 * Returns a participant's ParticipantStatusLiteModel on HTTP GET, taken from the injected
 * participant setup service; unlike most controllers here, it derives from BaseApiController.
 */
namespace JALRINEX.WebAPI.Controllers
{
    using JALRINEX.Business;
    using JALRINEX.Models;
    using System.Web.Http;
    public class ParticipantStatusApiController : BaseApiController
    {
        /// <summary>
        /// The service lives in a private field behind a public property, so it can also be
        /// replaced after construction.
        /// </summary>
        private IParticipantSetup participantSetup;
        public IParticipantSetup ParticipantSetup
        {
            get { return participantSetup; }
            set { participantSetup = value; }
        }
        public ParticipantStatusApiController(IParticipantSetup participant)
        {
            ParticipantSetup = participant;
        }

        [HttpGet]
        public ParticipantStatusLiteModel GetParticipantstatus(int participantId)
        {
            return this.ParticipantSetup.GetParticipantStatus(participantId);
        }        
    }
}
