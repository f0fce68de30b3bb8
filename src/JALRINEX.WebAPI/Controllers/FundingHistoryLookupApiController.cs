/*
 * Returns the funding history lookup model from the injected IClientFunding service; the GET takes
 * no arguments, and the route name is FundingHistoryLookup, taken from the class name.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class FundingHistoryLookupController : ApiController
    {
        public IClientFunding ClientFunding { get; set; }

        public FundingHistoryLookupController(IClientFunding clientFunding)
        {
            ClientFunding = clientFunding;
        }

        [HttpGet]
        public FundingHistoryLookupModel GetFundingHistoryLookup()
        {
            return ClientFunding.GetFundingHistoryLookup();
        }
    }
}
