/*
 * Returns the name of a sub-loan type for a typeId as a plain string, by delegating to the
 * injected IClientFunding service.
 */
using JALRINEX.Business;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientFundingSubLoanNameController : ApiController
    {
        public IClientFunding ClientFunding { get; set; }

        public ClientFundingSubLoanNameController(IClientFunding clientFunding)
        {
            ClientFunding = clientFunding;
        }

        [HttpGet]
        public string GetSubLoanName(int typeId)
        {
            return ClientFunding.GetSubLoanTypeName(typeId);
        }
    }
}
