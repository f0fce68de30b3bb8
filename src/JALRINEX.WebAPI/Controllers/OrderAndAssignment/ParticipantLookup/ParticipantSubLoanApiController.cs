/*
 * Returns participant sub-loan entries from IParticipantSetup with no filter, copied into a list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantSubLoanApiController: ApiController
    {
        public IParticipantSetup Participant { get; set; }

        public ParticipantSubLoanApiController(IParticipantSetup participant)
        {
            Participant = participant;
        }

        [HttpGet]
        public List<ParticipantListModel> GetParticipantSubLoan()
        {
            return Participant.GetParticipantSubLoan().ToList();
        }

    
    }
}
