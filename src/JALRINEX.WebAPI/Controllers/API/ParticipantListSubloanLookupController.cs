/*
 * Serves one participant's GetSubLoanForParticipant result within one client over GET.
 * ParticipantId and ClientId are passed in that order from the query string, and the service's
 * ResultModel is returned unchanged.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantListSubloanLookupController : ApiController
    {
        public IParticipantList ParticipantList { get; set; }

        public ParticipantListSubloanLookupController(IParticipantList participantList)
        {
            ParticipantList = participantList;
        }

        [HttpGet]
        public ResultModel GetSubLoanForParticipant(int ParticipantId, int ClientId)
        {
            return ParticipantList.GetSubLoanForParticipant(ParticipantId, ClientId);
        }
    }
}
