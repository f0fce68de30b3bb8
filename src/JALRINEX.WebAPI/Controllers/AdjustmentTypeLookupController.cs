/*
 * Serves adjustment types as lookup entries over HTTP GET by passing the call to the injected
 * client loan adjustment service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class AdjustmentTypeLookupController : ApiController
    {
        public IClientLoanAdjustment clientLoanAdjustment { get; set; }

        /// <summary>
        /// The dependency resolver must supply an IClientLoanAdjustment here, since the GET action
        /// uses it without a null check.
        /// </summary>
        public AdjustmentTypeLookupController(IClientLoanAdjustment ClientLoanAdjustment)
        {
            this.clientLoanAdjustment = ClientLoanAdjustment;
        }

        [HttpGet]
        public IEnumerable<BaseLookup> GetAdjustmentTypeLookup()
        {
            return clientLoanAdjustment.GetAdjustmentTypeLookup();
        }
    }
}
