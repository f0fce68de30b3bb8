/*
 * Returns a ParticipantSubLoanNameModel for a client, participant and sub-loan id on HTTP GET,
 * straight from the injected participant maintenance service.
 */
namespace JALRINEX.WebAPI.Controllers
{
    using JALRINEX.Business;
    using JALRINEX.Models;

    using System.Web.Http;


    public class ParticipantNoSubLoanNameController : ApiController
    {
        private IParticipantMaintenance participantMaintenance;
        public IParticipantMaintenance ParticipantMaintenance
        {
            get
            {
                return participantMaintenance;
            }
            set
            {
                participantMaintenance = value;
            }
        }
        public ParticipantNoSubLoanNameController(IParticipantMaintenance participantMaintenance)
        {
            this.ParticipantMaintenance = participantMaintenance;
        }

        [HttpGet]
        public ParticipantSubLoanNameModel GetParticipantNo_SubLoanName(int clientId,int participantId,int subLoanId)
        {
            // The three ids are forwarded in the order client, participant, sub-loan, which
            // differs from the participant-first order of the sub-loan lookup controller.
            return ParticipantMaintenance.GetParticipantNo_SubLoanName(clientId,participantId,subLoanId);
        }
    }
}
