/*
 * Saves, lists and deletes bank relationships through the injected IBankRelationship service.
 * Saves are checked against ModelState first, while listing and deletion pass their arguments
 * straight through.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class BankRelationshipApiController : ApiController
    {
        IBankRelationship BankRelationship { get; set; }

        public BankRelationshipApiController(IBankRelationship bankRelationship)
        {
            BankRelationship = bankRelationship;
        }
        [HttpPost]
        public IHttpActionResult SaveBankRelationShip(BankRelationshipModel model)
        {
            // An invalid model is answered with HTTP 200 and a Fail ResponseModel carrying the
            // ModelState messages, and the service is not called.
            if (ModelState.IsValid)
                return Ok(BankRelationship.Save(model));
            return Ok(new ResponseModel()
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (int)Status.Fail
            });
        }

        [HttpGet]
        public List<BankRelationShipLiteModel> GetBankRelationshipList(int BankRelationshipTypeValue, int BankRelationshipTypeId)
        {
            // Both type arguments are forwarded unchanged, and the result is materialized with
            // ToList.
            return BankRelationship.GetBankRelationshipList(BankRelationshipTypeValue, BankRelationshipTypeId).ToList();
        }

        [HttpDelete]
        public IHttpActionResult Delete(int[] ids)
        {
            return Ok(BankRelationship.Delete(ids));
        }
    }
}
