/*
 * Records adjustments to a client's sub-loan, carries out the follow-up each kind of adjustment
 * needs, and serves the lookups its form uses. For a new record, Save reads the adjustment type's
 * Kind and then, in one transaction, writes the maintenance row plus the matching follow-up. That
 * follow-up is a loan transaction for Loan, nothing more for Collateral, and a contingent
 * liability insert or status change for any other kind. A contingent liability opened here points
 * back to its maintenance through MaintenanceId, which GetClientMaintenance and
 * GetContingentFundingbyId follow when reading. The client lookups pick a client first and then
 * load that client's sub-loans and customers.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientMaintenance
    {
        ResponseModel Save(ClientMaintenanceModel model);
        ResultModel GetClientMaintenance(int id);
        ResultModel GetContingentFundingbyId(int maintenanceId, int contingentId);
        ClientMaintenanceLookupModel GetLookup(int userId);
        ClientMaintenanceClientLookupModel GetSubLoanforClient(int clientId, bool isMasterLoan);
        ClientMaintenanceClientLookupModel GetSubLoanbyClientNo(string clientNo);
        IEnumerable<BaseLookup> GetAllSubLoanforClient(int clientId);
    }

    /// <summary>
    /// Client maintenance: adjustments of a client's sub-loan. Collateral adjustments change the collateral,
    /// loan adjustments and fees post a loan transaction, contingent ones open a contingent liability for approval
    /// or ask to release or close an active one.
    /// </summary>
    public class ClientMaintenance : IClientMaintenance
    {
        /// <summary>
        /// An Id above zero edits an existing record. Any other Id creates a record and runs the
        /// kind-specific follow-up.
        /// </summary>
        public ResponseModel Save(ClientMaintenanceModel model)
        {
            if (model.Id > 0)
            {
                // Edits go through LoanSql.Upsert, and a scalar result above zero counts as saved.
                // The kind-specific follow-up is not run again for an edit.
                var updated = DbHelper.Scalar<int>(LoanSql.Upsert("ClientMaintenance", true, "Comment"), model);
                return new ResponseModel { Id = model.Id, Status = updated > 0 ? 1 : 0, Message = updated > 0 ? "Client maintenance saved successfully" : "Client maintenance not found" };
            }
            // Participant adjustment types are excluded here, so choosing one, or choosing none,
            // leaves kind null and the save is refused.
            var kind = DbHelper.Scalar<string>("SELECT Kind FROM LoanAdjustmentType WHERE Id = @AdjustmentTypeId AND NOT IsParticipant", model);
            if (kind == null)
            {
                return new ResponseModel { Status = (int)Status.Fail, Message = "Select an adjustment type" };
            }
            // A Contingent adjustment on an existing liability (ContingentId above zero) may only
            // release or close it, and only while that liability is Active and belongs to the same
            // client. Any other request is refused before anything is written.
            if (kind == "Contingent" && model.ContingentId > 0 && ((model.ContingentAction != "Release" && model.ContingentAction != "Close")
                || !DbHelper.Scalar<bool>("SELECT EXISTS (SELECT 1 FROM ContingentLiability WHERE Id = @ContingentId AND ClientId = @ClientId AND Status = 'Active')", model)))
            {
                return new ResponseModel { Status = (int)Status.Fail, Message = "Select release or close of an active contingent liability" };
            }
            return DbHelper.Transaction((conn, tx) =>
            {
                // The maintenance row is written first so that its generated Id can become the
                // MaintenanceId of a new contingent liability. A missing EffectiveDate defaults to
                // today.
                var id = Dapper.SqlMapper.ExecuteScalar<int>(conn, @"INSERT INTO ClientMaintenance (ClientId, SubLoanId, CustomerId, AdjustmentTypeId, FeeTypeId, Amount, EffectiveDate, Comment, CreatedBy)
                    VALUES (@ClientId, @SubLoanId, @CustomerId, @AdjustmentTypeId, @FeeTypeId, @Amount, COALESCE(@EffectiveDate, current_date), @Comment, @UserId) RETURNING Id", model, tx);
                // Kind picks the second statement. Loan posts an 'Adjustment' loan transaction
                // with the same amount and date, and Collateral needs none. Every other kind goes
                // to the contingent branch: it either moves an existing liability to a requested
                // state (ContingentAction 'Release' gives 'Release Initiated') or inserts a new
                // liability.
                var sql = kind == "Loan"
                    ? @"INSERT INTO LoanTransaction (ClientId, SubLoanId, CustomerId, TransactionDate, TransactionType, FeeTypeId, Amount, Description, CreatedBy)
                        VALUES (@ClientId, @SubLoanId, @CustomerId, COALESCE(@EffectiveDate, current_date), 'Adjustment', @FeeTypeId, @Amount, @Comment, @UserId)"
                    : kind == "Collateral" ? null
                    : model.ContingentId > 0
                    ? "UPDATE ContingentLiability SET Status = @ContingentAction || ' Initiated', Comment = @Comment WHERE Id = @ContingentId"
                    : @"INSERT INTO ContingentLiability (MaintenanceId, ClientId, SubLoanId, LiabilityTypeId, Beneficiary, ControlNumber, IssueDate, ExpirationDate, LiabilityAmount, TotalFee, Comment, CreatedBy)
                        VALUES (@Id, @ClientId, @SubLoanId, @LiabilityTypeId, @Beneficiary, @ControlNumber, @IssueDate, @ExpirationDate, @LiabilityAmount, @TotalFee, @Comment, @UserId)";
                // This must be set before the second statement runs, because a new
                // ContingentLiability row binds @Id as its MaintenanceId.
                model.Id = id;
                if (sql != null)
                {
                    Dapper.SqlMapper.Execute(conn, sql, model, tx);
                }
                return new ResponseModel { Id = id, Status = (int)Status.Success, Message = "Client maintenance saved successfully" };
            });
        }

        /// <summary>
        /// The LEFT JOIN still returns a maintenance that has no contingent liability, with the
        /// contingent fields left empty. CreatedBy is returned as UserId.
        /// </summary>
        public ResultModel GetClientMaintenance(int id)
        {
            var model = DbHelper.Single<ClientMaintenanceModel>(
                @"SELECT m.*, m.CreatedBy AS UserId, l.Id AS ContingentId, l.LiabilityTypeId, l.Beneficiary, l.ControlNumber, l.IssueDate, l.ExpirationDate, l.LiabilityAmount, l.TotalFee
                  FROM ClientMaintenance m LEFT JOIN ContingentLiability l ON l.MaintenanceId = m.Id WHERE m.Id = @id", new { id });
            return new ResultModel { Status = model == null ? 0 : 1, Message = model == null ? "Client maintenance not found" : "", Data = model };
        }

        /// <summary>
        /// A positive contingentId finds the liability directly. Zero or less falls back to the
        /// liability opened by the given maintenance; for example, (12, 0) finds the liability
        /// whose MaintenanceId is 12.
        /// </summary>
        public ResultModel GetContingentFundingbyId(int maintenanceId, int contingentId)
        {
            var model = DbHelper.Single<ContingentLiabilityQueueModel>(
                ContingentLiability.QueueSql + "WHERE l.Id = @contingentId OR (@contingentId <= 0 AND l.MaintenanceId = @maintenanceId)", new { maintenanceId, contingentId });
            return new ResultModel { Status = model == null ? 0 : 1, Message = model == null ? "Contingent liability not found" : "", Data = model };
        }

        public ClientMaintenanceLookupModel GetLookup(int userId)
        {
            return new ClientMaintenanceLookupModel
            {
                ClientLookup = DbHelper.Query<BaseLookup>("SELECT ClientName AS text, Id::text AS value FROM Client WHERE IsActive ORDER BY ClientName"),
                AdjustmentTypeLookup = ClientLoanAdjustment.AdjustmentTypes<BaseLookup>(false),
                LiabilityTypeLookup = new ContingentLiability().getLiabilityTypeLookUp()
            };
        }

        /// <summary>
        /// The where text is pasted into the client query and must refer to its values as
        /// parameters supplied in param. The first client found decides whose sub-loans and
        /// customers are loaded, and with no client the id used is 0. A null master lists active
        /// sub-loans whatever their master flag; true or false keeps only the matching ones.
        /// </summary>
        private static ClientMaintenanceClientLookupModel Lookups(string where, object param, bool? master)
        {
            var clients = DbHelper.Query<BaseLookup>("SELECT concat_ws(' - ', ClientNo, ClientName) AS text, Id::text AS value FROM Client c WHERE " + where, param);
            // value holds the client Id as text, so it is parsed back into an int.
            var clientId = clients.Select(c => int.Parse(c.value)).FirstOrDefault();
            return new ClientMaintenanceClientLookupModel
            {
                ClientLookup = clients,
                SubLoanLookup = DbHelper.Query<BaseLookup>(
                    "SELECT SubLoanNo || ' - ' || SubLoanName AS text, Id::text AS value FROM SubLoan WHERE ClientId = @clientId AND IsActive AND (@master IS NULL OR IsMasterLoan = @master) ORDER BY SubLoanNo",
                    new { clientId, master }),
                CustomerLookup = DbHelper.Query<BaseLookup>(
                    "SELECT cu.CustomerName AS text, cu.Id::text AS value FROM ClientCustomer cc JOIN Customer cu ON cu.Id = cc.CustomerId WHERE cc.ClientId = @clientId ORDER BY cu.CustomerName",
                    new { clientId })
            };
        }

        public ClientMaintenanceClientLookupModel GetSubLoanforClient(int clientId, bool isMasterLoan)
        {
            // Finds the client by id and limits the sub-loans to master or non-master ones.
            return Lookups("c.Id = @clientId", new { clientId }, isMasterLoan);
        }

        public ClientMaintenanceClientLookupModel GetSubLoanbyClientNo(string clientNo)
        {
            // Finds the client by client number and lists every active sub-loan of that client.
            return Lookups("c.ClientNo = @clientNo", new { clientNo }, null);
        }

        public IEnumerable<BaseLookup> GetAllSubLoanforClient(int clientId)
        {
            // Unlike the lookups above, this list includes inactive sub-loans.
            return DbHelper.Query<BaseLookup>("SELECT SubLoanNo || ' - ' || SubLoanName AS text, Id::text AS value FROM SubLoan WHERE ClientId = @clientId ORDER BY SubLoanNo", new { clientId });
        }
    }
}
