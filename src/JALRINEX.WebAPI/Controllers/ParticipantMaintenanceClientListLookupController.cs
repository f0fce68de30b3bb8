/*
 * Returns the clients linked to one participant as integer-valued lookup entries on HTTP GET,
 * taken from the injected participant maintenance service.
 */
namespace JALRINEX.WebAPI.Controllers
{
    using JALRINEX.Business;
    using JALRINEX.Models;
    using System.Collections.Generic;
    using System.Web.Http;

    public class ParticipantMaintenanceClientListLookupController : ApiController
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
        public ParticipantMaintenanceClientListLookupController(IParticipantMaintenance participantMaintenance)
        {
            this.ParticipantMaintenance = participantMaintenance;
        }

        [HttpGet]
        public IEnumerable<BaseLookupInt> GetClientListforParticipant(int participantId)
        {
            // participantId is bound from the query string and passed on unchanged; this action
            // has no check of its own for an unknown id or an empty result.
            return ParticipantMaintenance.GetClientListforParticipant(participantId);
        }
    }
}
