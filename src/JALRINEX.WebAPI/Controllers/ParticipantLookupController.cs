/*
 * Returns the participant lookup list from the injected IParticipantSetup for an HTTP GET. The
 * result is copied into a List so enumeration finishes inside the action rather than during
 * serialisation.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantLookupController : ApiController
    {
        public IParticipantSetup Participant { get; set; }

        public ParticipantLookupController(IParticipantSetup participant)
        {
            Participant = participant;
        }

        [HttpGet]
        public List<BaseLookup> GetParticipantLookup()
        {
            return Participant.GetParticipantLookup().ToList();
        }
    }
}
