/*
 * Returns participant adjustment types as integer-valued lookup entries on HTTP GET, taken from
 * the injected participant loan adjustment service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;


namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantAdjustmentTypeLookupController : ApiController
    {
        /// <summary>
        /// Backing field for the property below; the constructor sets it through the property, and
        /// the GET action reads it the same way.
        /// </summary>
        private IParticipantLoanAdjustment participantLoanAdjustment;

        public IParticipantLoanAdjustment ParticipantLoanAdjustment
        {
            get
            {
                return participantLoanAdjustment;
            }
            set
            {
                participantLoanAdjustment = value;
            }
        }
        public ParticipantAdjustmentTypeLookupController(IParticipantLoanAdjustment participantLoanAdjustment)
        {
            this.ParticipantLoanAdjustment = participantLoanAdjustment;
        }

        [HttpGet]
        public IEnumerable<BaseLookupInt> GetParticipantAdjustmentTypeLookup()
        {
            return ParticipantLoanAdjustment.GetParticipantAdjustmentTypeLookup();
        }
    }
}
