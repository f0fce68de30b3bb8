/*
 * Stores one set of eligibility limits per criteria type and reference id: past-due days,
 * cross-age and concentration percentages, and ineligibility flags. Reads fall back to an empty
 * model and saves upsert on the type and reference pair, so new and existing criteria share one
 * path.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IEligibilityCriteria
    {
        EligibilityCriteriaModel GetEligibilityCriteria(int type, int id);
        IEnumerable<BaseLookup> GetEligibilityCriteriaTypes();
        ResponseModel SaveEligiblityCriteria(EligibilityCriteriaModel model);
    }

    /// <summary>
    /// Eligibility criteria kept per client or participant (the criteria type).
    /// </summary>
    public class EligibilityCriteria : IEligibilityCriteria
    {
        public EligibilityCriteriaModel GetEligibilityCriteria(int type, int id)
        {
            // With no saved row the caller gets an unsaved model carrying only the type and id,
            // with its other fields at their defaults.
            return DbHelper.Single<EligibilityCriteriaModel>("SELECT * FROM EligibilityCriteria WHERE Type = @type AND ReferenceId = @id", new { type, id })
                ?? new EligibilityCriteriaModel { Type = type, ReferenceId = id };
        }

        public IEnumerable<BaseLookup> GetEligibilityCriteriaTypes()
        {
            // The types come from the EligibilityCriteriaType reference table, with Name passed to
            // RefTable.Lookup.
            return RefTable.Lookup<BaseLookup>("EligibilityCriteriaType", "Name");
        }

        public ResponseModel SaveEligiblityCriteria(EligibilityCriteriaModel model)
        {
            // PostgreSQL upsert: ON CONFLICT (Type, ReferenceId) needs a unique constraint on that
            // pair, and a conflict overwrites every limit with the new values. RETURNING Id yields
            // the inserted or existing row's id, so model.Id plays no part.
            var id = DbHelper.Scalar<int>(
                @"INSERT INTO EligibilityCriteria (Type, ReferenceId, PastDueDays, CrossAgePercent, ConcentrationPercent, ContraIneligible, ForeignIneligible, GovernmentIneligible, AffiliateIneligible)
                  VALUES (@Type, @ReferenceId, @PastDueDays, @CrossAgePercent, @ConcentrationPercent, @ContraIneligible, @ForeignIneligible, @GovernmentIneligible, @AffiliateIneligible)
                  ON CONFLICT (Type, ReferenceId) DO UPDATE SET PastDueDays = EXCLUDED.PastDueDays, CrossAgePercent = EXCLUDED.CrossAgePercent,
                  ConcentrationPercent = EXCLUDED.ConcentrationPercent, ContraIneligible = EXCLUDED.ContraIneligible, ForeignIneligible = EXCLUDED.ForeignIneligible,
                  GovernmentIneligible = EXCLUDED.GovernmentIneligible, AffiliateIneligible = EXCLUDED.AffiliateIneligible
                  RETURNING Id", model);
            return new ResponseModel { Id = id, Status = (int)Status.Success, Message = "Eligibility criteria saved successfully." };
        }
    }
}
