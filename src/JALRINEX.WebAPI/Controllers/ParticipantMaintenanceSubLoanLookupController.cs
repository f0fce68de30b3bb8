/*
 * Returns the sub-loan lookup for a participant and client pair on HTTP GET, as a
 * ClientMaintenanceClientLookupModel from the injected participant maintenance service.
 */
namespace JALRINEX.WebAPI.Controllers
{
    using JALRINEX.Business;
    using JALRINEX.Models;
    using System.Web.Http;

    public class ParticipantMaintenanceSubLoanLookupController : ApiController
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
        public ParticipantMaintenanceSubLoanLookupController(IParticipantMaintenance participantMaintenance)
        {
            this.ParticipantMaintenance = participantMaintenance;
        }

        [HttpGet]
        public ClientMaintenanceClientLookupModel GetParticipantSubLoanforClient(int participantId,int clientId)
        {
            // Both ids come from the query string and are forwarded in the same order, participant
            // first and then client.
            return ParticipantMaintenance.GetParticipantSubLoanforClient(participantId,clientId);
        }
    }
}
