/*
 * Reads and saves a client's single pricing row and gathers the lookups the pricing screen needs.
 * Most lookups are named tables read through ClientSql.Lookup; interest rate type and minimum
 * interest fee type come from SubLoanSetup. Save first finds the client's existing pricing row and
 * then hands insert and update statements to ClientSql.Save.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientPricing
    {
        ResultModel GetClientPricingByClientId(int clientId);
        IEnumerable<BaseLookup> GetCollectedFundsRateType();
        IEnumerable<BaseLookup> GetCollectionDaysType();
        IEnumerable<BaseLookup> GetInterestCalcDays();
        IEnumerable<BaseLookup> GetInterestRateType();
        IEnumerable<BaseLookup> GetMinCollateralMngmtFeeType();
        IEnumerable<BaseLookup> GetMinInterestFeeType();
        PricingLookupModel GetPricingLookupList();
        ResponseModel Save(ClientPricingModel model);
    }

    /// <summary>
    /// Pricing of a client (one row per client) and the lookups of the pricing screen.
    /// </summary>
    public class ClientPricing : IClientPricing
    {
        public ResultModel GetClientPricingByClientId(int clientId)
        {
            // The single row, or none, is wrapped by ClientSql.Result.
            return ClientSql.Result(DbHelper.Single<ClientPricingModel>("SELECT * FROM ClientPricing WHERE ClientId = @clientId", new { clientId }));
        }

        public IEnumerable<BaseLookup> GetCollectedFundsRateType()
        {
            return ClientSql.Lookup("CollectedFundsRateType");
        }

        public IEnumerable<BaseLookup> GetCollectionDaysType()
        {
            return ClientSql.Lookup("CollectionDaysType");
        }

        public IEnumerable<BaseLookup> GetInterestCalcDays()
        {
            return ClientSql.Lookup("InterestCalcDays");
        }

        public IEnumerable<BaseLookup> GetInterestRateType()
        {
            // A new SubLoanSetup is created on each call, and its lookup is reused here.
            return new SubLoanSetup().GetInterestRateTypeLookup();
        }

        public IEnumerable<BaseLookup> GetMinCollateralMngmtFeeType()
        {
            return ClientSql.Lookup("MinCollateralMngmtFeeType");
        }

        public IEnumerable<BaseLookup> GetMinInterestFeeType()
        {
            return new SubLoanSetup().GetMinimumInterestFeeTypeLookup();
        }

        public PricingLookupModel GetPricingLookupList()
        {
            // Each of the six lists is fetched by its own call, so one request runs all six
            // lookups.
            return new PricingLookupModel
            {
                InterestRateType = GetInterestRateType(),
                InterestCalcDays = GetInterestCalcDays(),
                CollectionDaysType = GetCollectionDaysType(),
                CollectedFundsRateType = GetCollectedFundsRateType(),
                MinInterestFeeType = GetMinInterestFeeType(),
                MinCollateralMngmtFeeType = GetMinCollateralMngmtFeeType()
            };
        }

        public ResponseModel Save(ClientPricingModel model)
        {
            // The row Id is looked up by ClientId and overwrites any Id the caller sent, so a
            // second save for the same client updates its row instead of adding another. With no
            // row yet, Id becomes 0.
            model.Id = DbHelper.Scalar<int?>("SELECT Id FROM ClientPricing WHERE ClientId = @ClientId", model) ?? 0;
            // ModifiedBy takes the caller's UserId on both paths; ModifiedDate is set to now()
            // only by the update.
            return ClientSql.Save(model.Id,
                @"INSERT INTO ClientPricing (ClientId, InterestRateTypeId, InterestRate, InterestCalcDaysId, CollectionDaysTypeId, CollectionDays,
                    CollectedFundsRateTypeId, CollectedFundsRate, MinInterestFeeTypeId, MinInterestFee, MinCollateralMngmtFeeTypeId, MinCollateralMngmtFee,
                    FactoringFee, ModifiedBy)
                  VALUES (@ClientId, @InterestRateTypeId, @InterestRate, @InterestCalcDaysId, @CollectionDaysTypeId, @CollectionDays,
                    @CollectedFundsRateTypeId, @CollectedFundsRate, @MinInterestFeeTypeId, @MinInterestFee, @MinCollateralMngmtFeeTypeId, @MinCollateralMngmtFee,
                    @FactoringFee, @UserId)",
                @"UPDATE ClientPricing SET InterestRateTypeId = @InterestRateTypeId, InterestRate = @InterestRate, InterestCalcDaysId = @InterestCalcDaysId,
                    CollectionDaysTypeId = @CollectionDaysTypeId, CollectionDays = @CollectionDays, CollectedFundsRateTypeId = @CollectedFundsRateTypeId,
                    CollectedFundsRate = @CollectedFundsRate, MinInterestFeeTypeId = @MinInterestFeeTypeId, MinInterestFee = @MinInterestFee,
                    MinCollateralMngmtFeeTypeId = @MinCollateralMngmtFeeTypeId, MinCollateralMngmtFee = @MinCollateralMngmtFee, FactoringFee = @FactoringFee,
                    ModifiedBy = @UserId, ModifiedDate = now()",
                model);
        }
    }
}
