/*
 * Returns participant fee types for one adjustment type id as integer-valued lookup entries on
 * HTTP GET, forwarding to the injected participant loan adjustment service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;


namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantFeeTypeLookupController : ApiController
    {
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
        /// <summary>
        /// The public setter on the property also lets the service be replaced after construction.
        /// </summary>
        public ParticipantFeeTypeLookupController(IParticipantLoanAdjustment participantLoanAdjustment)
        {
            this.ParticipantLoanAdjustment = participantLoanAdjustment;
        }

        /// <summary>
        /// adjustmentTypeId is bound from the query string and passed through unchanged.
        /// </summary>
        [HttpGet]
        public IEnumerable<BaseLookupInt> GetParticipantFeeTypeLookup(int adjustmentTypeId)
        {
            return ParticipantLoanAdjustment.GetParticipantFeeTypeLookup(adjustmentTypeId);
        }
    }

}
