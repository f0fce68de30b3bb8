/*
 * Lookups of loan adjustment types and their fee types. The generic internal helpers take the
 * participant flag and the lookup type, and the public methods call them for non-participant
 * string lookups.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientLoanAdjustment
    {
        IEnumerable<BaseLookup> GetAdjustmentTypeLookup();
        IEnumerable<BaseLookup> GetFeeTypeLookup(int adjustmentTypeId);
    }

    /// <summary>
    /// Loan adjustment and fee types, for clients and (through the shared queries) for participants.
    /// </summary>
    public class ClientLoanAdjustment : IClientLoanAdjustment
    {
        internal static List<T> AdjustmentTypes<T>(bool participant)
        {
            // For BaseLookup the Id is cast to text to fill its string value; any other T gets the
            // integer Id, so its value must accept a number. Adjustment types sort by Id.
            return DbHelper.Query<T>("SELECT Name AS text, Id" + (typeof(T) == typeof(BaseLookup) ? "::text" : "") + " AS value FROM LoanAdjustmentType WHERE IsParticipant = @participant ORDER BY Id", new { participant });
        }

        internal static List<T> FeeTypes<T>(int adjustmentTypeId)
        {
            // Fee types are those of one adjustment type, sorted by name; an unknown adjustment
            // type gives an empty list.
            return DbHelper.Query<T>("SELECT Name AS text, Id" + (typeof(T) == typeof(BaseLookup) ? "::text" : "") + " AS value FROM LoanFeeType WHERE AdjustmentTypeId = @adjustmentTypeId ORDER BY Name", new { adjustmentTypeId });
        }

        public IEnumerable<BaseLookup> GetAdjustmentTypeLookup()
        {
            return AdjustmentTypes<BaseLookup>(false);
        }

        public IEnumerable<BaseLookup> GetFeeTypeLookup(int adjustmentTypeId)
        {
            return FeeTypes<BaseLookup>(adjustmentTypeId);
        }
    }
}
