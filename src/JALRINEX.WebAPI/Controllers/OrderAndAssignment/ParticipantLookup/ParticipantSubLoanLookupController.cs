/*
 * Returns participant sub-loan numbers for one client as BaseLookup items. The clientId from the
 * query string goes to ISubLoanSetup.GetParticipantSubLoanNo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantSubLoanLookupController : ApiController
    {
        public ISubLoanSetup SubLoanSetup { get; set; }

       

        public ParticipantSubLoanLookupController( ISubLoanSetup subLoanSetup)
        {
            SubLoanSetup = subLoanSetup;
          
        }

        [HttpGet]
        public List<BaseLookup> GetParticipantSubLoan(int clientId)
        {
            return SubLoanSetup.GetParticipantSubLoanNo(clientId).ToList();
          
        }
    }
}
