/*
 * Fetches one bank relationship by id, delegating to the injected IBankRelationship service and
 * returning its BankRelationshipModel unchanged.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class BankRelationshipInfoApiController : ApiController
    {
        IBankRelationship BankRelationship { get; set; }

        public BankRelationshipInfoApiController(IBankRelationship bankRelationship)
        {
            BankRelationship = bankRelationship;
        }
        [HttpGet]
        public BankRelationshipModel GetBankRelationshipInfo(int id)
        {
            return BankRelationship.GetBankRelationship(id);
        }
    }
}
