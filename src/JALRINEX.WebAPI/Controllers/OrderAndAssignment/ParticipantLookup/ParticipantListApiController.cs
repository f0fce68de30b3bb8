/*
 * Returns every participant from IParticipantSetup.GetParticipantList, copied into a list for the
 * response.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantListApiController : ApiController
    {
        public IParticipantSetup Participant { get; set; }

        public ParticipantListApiController(IParticipantSetup participant)
        {
            Participant = participant;
        }

        [HttpGet]
        public List<ParticipantListModel> GetParticipantList()
        {
            return Participant.GetParticipantList().ToList();
        }
    }
}
