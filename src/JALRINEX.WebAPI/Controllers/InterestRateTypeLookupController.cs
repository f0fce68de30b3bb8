/*
 * Serves the interest rate type lookup list from the injected ISubLoanSetup for an HTTP GET. The
 * list is materialised into a List so the sequence is fully read inside the action, before
 * serialisation.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class InterestRateTypeLookupController : ApiController
    {
        public ISubLoanSetup SubLoanSetup { get; set; }

        public InterestRateTypeLookupController(ISubLoanSetup subLoanSetup)
        {
            SubLoanSetup = subLoanSetup;
        }

        [HttpGet]
        public List<BaseLookup> GetInterestRateTypeLookup()
        {
            return SubLoanSetup.GetInterestRateTypeLookup().ToList();
        }
    }
}
