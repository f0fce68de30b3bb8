/*
 * Sums a sub-loan's collateral adjustments posted before today, as an opening figure.
 */
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientCollateralAdjustment
    {
        decimal GetBeginningCollateralAdjustment(int clientId, int subLoanId);
    }

    /// <summary>
    /// Collateral adjustments of a sub-loan posted through client maintenance before today.
    /// </summary>
    public class ClientCollateralAdjustment : IClientCollateralAdjustment
    {
        public decimal GetBeginningCollateralAdjustment(int clientId, int subLoanId)
        {
            // Only adjustment types of kind Collateral count. Entries dated today or later are
            // left out, and COALESCE returns 0 rather than null when there are none.
            return DbHelper.Scalar<decimal>(
                @"SELECT COALESCE(SUM(m.Amount), 0) FROM ClientMaintenance m JOIN LoanAdjustmentType a ON a.Id = m.AdjustmentTypeId
                  WHERE a.Kind = 'Collateral' AND m.ClientId = @clientId AND m.SubLoanId = @subLoanId AND m.EffectiveDate < current_date",
                new { clientId, subLoanId });
        }
    }
}
