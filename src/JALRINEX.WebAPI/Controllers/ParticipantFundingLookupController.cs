/*
 * Provides lookup entries for participant funding screens: payment types on GET, copied into a
 * List, and fee types on PUT. Both come straight from the injected participant funding service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantFundingLookupController : ApiController
    {

        public IParticipantFunding ParticipantFunding { get; set; }
        public ParticipantFundingLookupController(IParticipantFunding participantFunding)
        {
            ParticipantFunding = participantFunding;
        }

        [HttpGet]
        public List<BaseLookup> GetPaymentTypeLookup()
        {
            return ParticipantFunding.GetPaymentTypeLookup().ToList();
        }
        // Fee Type Lookup
        [HttpPut]
        public IEnumerable<BaseLookup> GetFeeTypeLookup()
        {
            return ParticipantFunding.GetFeeTypeLookup();
        }
    }
}
