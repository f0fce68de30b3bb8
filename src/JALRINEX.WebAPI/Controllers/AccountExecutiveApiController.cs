/*
 * Serves account executive records over HTTP by delegating to the injected IAccountExecutive
 * service: the GET returns its list and the POST passes a model to Save.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class AccountExecutiveApiController : ApiController
    {
        public IAccountExecutive AccountExecutive { get; set; }

        public AccountExecutiveApiController(IAccountExecutive accountExecutive)
        {
            AccountExecutive = accountExecutive;
        }

        [HttpGet]
        public List<AccountExecutiveModel> GetAccountExecutiveList()
        {
            return AccountExecutive.GetAccountExecutiveList().ToList();
        }

        [HttpPost]
        public IHttpActionResult SaveAccountExecutive(AccountExecutiveModel model)
        {
            // No ModelState check runs here, and the Save result is always wrapped in an HTTP 200
            // response.
            return Ok(AccountExecutive.Save(model));
        }
    }
}
