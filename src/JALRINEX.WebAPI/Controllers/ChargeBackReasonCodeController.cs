/*
 * Returns charge-back reason codes as lookup entries on HTTP GET, copying the service's sequence
 * into a List before it is serialized.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ChargeBackReasonCodeController : ApiController
    {
        public IChargeBackCode ChargeBackCode { get; set; }
        public ChargeBackReasonCodeController(IChargeBackCode chargebackcode)
        {
            this.ChargeBackCode = chargebackcode;
        }

        [HttpGet]
        public List<BaseLookup> GetChargeBackCodeLookup()
        {
            return ChargeBackCode.GetChargeBackCodeListForLookup().ToList();
        }
    }
}
