/*
 * Returns credit codes as BaseLookup items, copying the ICreditCode result into a list so the
 * response holds a materialized collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class CreditCodeLookupController : ApiController
    {
        public ICreditCode CreditCode { get; set; }

        public CreditCodeLookupController(ICreditCode creditCode)
        {
            CreditCode = creditCode;
        }

        [HttpGet]
        public List<BaseLookup> GetCreditCodeListForLookup()
        {
            return CreditCode.GetCreditCodeListForLookup().ToList();
        }
    }
}
