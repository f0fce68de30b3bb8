/*
 * Returns fee types as lookup entries for the adjustment type id given in the query string,
 * forwarding to the injected client loan adjustment service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class FeeTypeLookupController : ApiController
    {
        public IClientLoanAdjustment clientLoanAdjustment { get; set; }

        public FeeTypeLookupController(IClientLoanAdjustment ClientLoanAdjustment)
        {
            this.clientLoanAdjustment = ClientLoanAdjustment;
        }

        [HttpGet]
        public IEnumerable<BaseLookup> GetFeeTypeLookup(int adjustmentTypeId)
        {
            return clientLoanAdjustment.GetFeeTypeLookup(adjustmentTypeId);
        }
    }
}
