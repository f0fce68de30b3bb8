/*
 * Returns the participant maintenance lookup model for a user id on HTTP GET, using the injected
 * participant maintenance service's GetLookup.
 */
namespace JALRINEX.WebAPI.Controllers
{
    using JALRINEX.Business;
    using JALRINEX.Models;

    using System.Web.Http;
    
    public class ParticipantMaintenanceLookupController : ApiController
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
      
        public ParticipantMaintenanceLookupController(IParticipantMaintenance participantMaintenance)
        {
            this.ParticipantMaintenance = participantMaintenance;
        }

        [HttpGet]
        public ParticipantMaintenanceLookupModel GetParticipantMaintenanceLookup(int userId)
        {
            // The user id from the query string is the only input, and it is not validated before
            // the call.
            return ParticipantMaintenance.GetLookup(userId);
        }
    }
}
