/*
 * Returns account executives as BaseLookup entries for lookup controls, taken from the injected
 * IAccountExecutive service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class AccountExecutiveLookupController : ApiController
    {
        public IAccountExecutive AccountExecutive { get; set; }

        public AccountExecutiveLookupController(IAccountExecutive accountExecutive)
        {
            AccountExecutive = accountExecutive;
        }

        [HttpGet]
        public List<BaseLookup> GetAccountExecutiveforLookup()
        {
            // ToList enumerates the service's sequence inside the action, so any deferred query
            // runs here.
            return AccountExecutive.GetAccountExecutiveforLookup().ToList();
        }
    }
}
