/*
 * Records adjustments to a participant's share of a sub-loan and serves the lookups for that
 * screen. ShareSql ties a participant to its sub-loans through ParticipantSubLoan; the lookups
 * append to it, and Save uses it to find the share row. Save checks the adjustment type and the
 * share, then writes in one transaction.
 */
using System.Collections.Generic;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IParticipantMaintenance
    {
        ResponseModel Save(ParticipantMaintenanceModel model);
        ParticipantMaintenanceLookupModel GetLookup(int userId);
        IEnumerable<BaseLookupInt> GetClientListforParticipant(int participantId);
        ClientMaintenanceClientLookupModel GetParticipantSubLoanforClient(int participantId, int clientId);
        ParticipantSubLoanNameModel GetParticipantNo_SubLoanName(int clientId, int participantId, int subLoanId);
    }

    /// <summary>
    /// Participant maintenance: adjustments of a participant's share of a sub-loan; loan adjustments and fees change the participation amount.
    /// </summary>
    public class ParticipantMaintenance : IParticipantMaintenance
    {
        /// <summary>
        /// Needs the parameters participantId and clientId, with a clientId of 0 or less meaning
        /// any client. It ends after the WHERE condition with a space, so callers can append AND
        /// conditions or ORDER BY.
        /// </summary>
        private const string ShareSql = @"FROM ParticipantSubLoan ps JOIN SubLoan s ON s.Id = ps.SubLoanId JOIN Participant p ON p.Id = ps.ParticipantId
            WHERE ps.ParticipantId = @participantId AND (@clientId <= 0 OR s.ClientId = @clientId) ";

        internal static List<BaseLookup> SubLoans(int participantId, int clientId)
        {
            // Text is "SubLoanNo - SubLoanName"; value is the sub-loan Id as text.
            return DbHelper.Query<BaseLookup>("SELECT s.SubLoanNo || ' - ' || s.SubLoanName AS text, s.Id::text AS value " + ShareSql + "ORDER BY s.SubLoanNo", new { participantId, clientId });
        }

        public ResponseModel Save(ParticipantMaintenanceModel model)
        {
            // Null when the type does not exist or is not marked IsParticipant.
            var kind = DbHelper.Scalar<string>("SELECT Kind FROM LoanAdjustmentType WHERE Id = @AdjustmentTypeId AND IsParticipant", model);
            // Id of the participant's share row in this sub-loan, 0 when there is none; a ClientId
            // of 0 or less skips the client check.
            var share = DbHelper.Scalar<int>("SELECT ps.Id " + ShareSql + "AND s.Id = @subLoanId", new { participantId = model.ParticipantId, clientId = model.ClientId, subLoanId = model.SubLoanId });
            if (kind == null || share == 0)
            {
                // The type check wins when both checks fail.
                return new ResponseModel { Status = (int)Status.Fail, Message = kind == null ? "Select a participant adjustment type" : "The participant has no share in this sub-loan" };
            }
            var id = DbHelper.Transaction((conn, tx) =>
            {
                var saved = conn.ExecuteScalar<int>(@"INSERT INTO ParticipantMaintenance (ParticipantId, ClientId, SubLoanId, AdjustmentTypeId, FeeTypeId, Amount, EffectiveDate, Comment, CreatedBy)
                    VALUES (@ParticipantId, @ClientId, @SubLoanId, @AdjustmentTypeId, @FeeTypeId, @Amount, COALESCE(@EffectiveDate, current_date), @Comment, @UserId) RETURNING Id", model, tx);
                if (kind == "Loan")
                {
                    // Only Kind "Loan" changes the share: an Amount of 10000 plus an adjustment of
                    // 2500 gives 12500, and a negative amount lowers it. Other kinds are only
                    // recorded.
                    conn.Execute("UPDATE ParticipantSubLoan SET Amount = Amount + @Amount WHERE Id = @share", new { model.Amount, share }, tx);
                }
                return saved;
            });
            return new ResponseModel { Id = id, Status = (int)Status.Success, Message = "Participant maintenance saved successfully" };
        }

        public ParticipantMaintenanceLookupModel GetLookup(int userId)
        {
            // Lists only active participants; concat_ws skips a NULL ParticipantNo, leaving just
            // the name as text.
            return new ParticipantMaintenanceLookupModel
            {
                ParticipantLookup = DbHelper.Query<BaseLookupInt>("SELECT concat_ws(' - ', ParticipantNo, ParticipantName) AS text, Id AS value FROM Participant WHERE IsActive ORDER BY ParticipantName"),
                AdjustmentTypeLookup = ClientLoanAdjustment.AdjustmentTypes<BaseLookupInt>(true)
            };
        }

        public IEnumerable<BaseLookupInt> GetClientListforParticipant(int participantId)
        {
            // Splices a Client join into ShareSql ahead of the Participant join. A clientId of 0
            // turns off the client filter, and DISTINCT lists a client once however many sub-loans
            // it has.
            return DbHelper.Query<BaseLookupInt>(
                "SELECT DISTINCT c.ClientName AS text, c.Id AS value " + ShareSql.Replace("JOIN Participant p", "JOIN Client c ON c.Id = s.ClientId JOIN Participant p") + "ORDER BY c.ClientName",
                new { participantId, clientId = 0 });
        }

        public ClientMaintenanceClientLookupModel GetParticipantSubLoanforClient(int participantId, int clientId)
        {
            // The client list holds at most the one matching client; the sub-loans are those the
            // participant shares in that client.
            return new ClientMaintenanceClientLookupModel
            {
                ClientLookup = DbHelper.Query<BaseLookup>("SELECT ClientName AS text, Id::text AS value FROM Client WHERE Id = @clientId", new { clientId }),
                SubLoanLookup = SubLoans(participantId, clientId)
            };
        }

        public ParticipantSubLoanNameModel GetParticipantNo_SubLoanName(int clientId, int participantId, int subLoanId)
        {
            return DbHelper.Single<ParticipantSubLoanNameModel>(
                "SELECT p.ParticipantNo, p.ParticipantName, s.SubLoanNo, s.SubLoanName, ps.ParticipationPercent " + ShareSql + "AND s.Id = @subLoanId",
                new { participantId, clientId, subLoanId });
        }
    }
}
