/*
 * Provides the participant loan adjustment types and their fee types by calling the
 * ClientLoanAdjustment helpers.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IParticipantLoanAdjustment
    {
        IEnumerable<BaseLookupInt> GetParticipantAdjustmentTypeLookup();
        IEnumerable<BaseLookupInt> GetParticipantFeeTypeLookup(int adjustmentTypeId);
    }

    /// <summary>
    /// Participant loan adjustment and fee types.
    /// </summary>
    public class ParticipantLoanAdjustment : IParticipantLoanAdjustment
    {
        public IEnumerable<BaseLookupInt> GetParticipantAdjustmentTypeLookup()
        {
            return ClientLoanAdjustment.AdjustmentTypes<BaseLookupInt>(true);
        }

        public IEnumerable<BaseLookupInt> GetParticipantFeeTypeLookup(int adjustmentTypeId)
        {
            // Fee types are selected by the adjustment type id passed in, so the adjustment type
            // has to be known before this list is requested.
            return ClientLoanAdjustment.FeeTypes<BaseLookupInt>(adjustmentTypeId);
        }
    }
}
