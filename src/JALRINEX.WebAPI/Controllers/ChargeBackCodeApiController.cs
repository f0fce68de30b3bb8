/*
 * Exposes chargeback codes over Web API. A GET returns the full list from IChargeBackCode, and a
 * POST saves one model once model binding validation passes.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ChargeBackCodeApiController : ApiController
    {
        public IChargeBackCode ChargeBackCode { get; set; }
        public ChargeBackCodeApiController(IChargeBackCode chargeBackCode)
        {
            ChargeBackCode = chargeBackCode;
        }
        [HttpGet]
        public List<ChargeBackCodeModel> GetChargeBackCodeList()
        {
                return ChargeBackCode.GetChargeBackCodeList().ToList();
        }
        [HttpPost]
        public IHttpActionResult SaveChargeBackCode(ChargeBackCodeModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(ChargeBackCode.Save(model));
            }
            else
            {
                // Invalid input still gets 200 OK, with the plain string "Fail" as the body in
                // place of the Save result. Callers must therefore read the body to detect the
                // failure.
                return Ok("Fail");
            }
        }
    }
}
