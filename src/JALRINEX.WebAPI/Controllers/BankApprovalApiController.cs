/*
 * Approves bank relationships in bulk through the injected IBankRelationship service, which is
 * held in a private property.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class BankApprovalApiController : ApiController
    {
        IBankRelationship BankRelationship { get; set; }

        public BankApprovalApiController(IBankRelationship bankRelationship)
        {
            BankRelationship = bankRelationship;
        }
        [HttpPost]
        public IHttpActionResult ApproveBankRelationShip(ApprovalModel approval)
        {
            // Only Ids and CreatedBy are read, no ModelState check runs, and a null body would
            // throw here.
            return Ok(BankRelationship.Approve(approval.Ids, approval.CreatedBy));
        }
    }
}
