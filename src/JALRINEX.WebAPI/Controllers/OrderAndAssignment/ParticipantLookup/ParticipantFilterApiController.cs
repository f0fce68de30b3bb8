/*
 * Returns participant sub-loan entries filtered by loan type and client type, copied into a list
 * from IParticipantSetup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantFilterApiController : ApiController
    {
        public IParticipantSetup Participant { get; set; }

        public ParticipantFilterApiController(IParticipantSetup participant)
        {
            Participant = participant;
        }
        
        [HttpGet]
        public List<ParticipantListModel> GetFilterParticipantSubLoan(int loanType, int clientType)
        {
            // Both ints come from the query string and go to the service unchanged.
            return Participant.GetFilteredParticipantSubLoan(loanType, clientType).ToList();

        }

    }
}
