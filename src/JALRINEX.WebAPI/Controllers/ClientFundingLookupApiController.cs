/*
 * Returns the fee type lookup for one client, delegating to the injected IClientFunding service;
 * the route name comes from the class, ClientFundingLookup.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientFundingLookupController : ApiController
    {
        public IClientFunding ClientFunding { get; set; }

        public ClientFundingLookupController(IClientFunding clientFunding)
        {
            ClientFunding = clientFunding;
        }

        [HttpGet]
        public ResultModel GetFeeTypeLookup(int clientId)
        {
            return ClientFunding.GetFeeTypeLookup(clientId);
        }
    }
}
