/*
 * Returns the sub loan lookup entries for one client from ISubLoanSetup, read into a List.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class SubLoanLookupApiController : ApiController
    {
        public ISubLoanSetup SubLoanSetup { get; set; }
        public SubLoanLookupApiController(ISubLoanSetup subLoanSetup)
        {
            SubLoanSetup = subLoanSetup;
        }
        /// <summary>
        /// There is no verb attribute here, so Web API's naming convention applies: the Get prefix
        /// makes the action answer GET.
        /// </summary>
        public List<BaseLookup> GetSubLoanLookupByClientId(int clientId)
        {
            return SubLoanSetup.GetSubLoanLookupbyClient(clientId).ToList();
        }
    }
}
