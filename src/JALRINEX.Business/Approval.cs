/*
 * Drives the client approval workflow and the approval queues for invoice terms changes, sub-loan
 * transfers, participant transfers and charge-backs. Clients move through ApprovalPhase 0 to 3 one
 * step at a time, and each step records a ClientApproval row; the three client list methods show
 * the clients waiting at each step. The other queues share AppOrDel. In one transaction it marks
 * pending rows approved or deleted and, on approval, runs a table-specific statement against only
 * the rows it just changed. Ids and Result normalise id lists and word the outcome.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IApproval
    {
        IEnumerable<ApprovalPhaseIModel> GetApprovalPhaseIList();
        IEnumerable<ApprovalPhaseIIModel> GetApprovalPhaseIIList();
        IEnumerable<FinalApprovalModel> GetFinalApprovalList();
        ResponseModel Save(ApprovalModel model);
        ResponseModel SaveApprovalII(ApprovalModel model);
        ResponseModel SaveFinal(ApprovalModel model);
        ResponseModel DeleteFinalApproval(ApprovalModel model);
        IEnumerable<TermChangeApprovalListModel> GetTermChangeApprovalList();
        ResponseModel AppOrDelTermsChange(TermsChangeUpdateModel rec);
        IEnumerable<ClientTransferListModel> GetClientTransferList();
        ResponseModel AppOrDelClientTransfer(OtherApprovalUpdateModel rec);
        IEnumerable<ParticipantApprovalModel> GetParticipantApprovalList();
        ResponseModel AppOrDelParticipantTransfer(OtherApprovalUpdateModel rec);
        IEnumerable<ChargeBackApprovalOverallListModel> GetChargeBackApprovalOverallList(int workFlowRuleId, int? chargeBackType);
        IEnumerable<ChargeBackApprovalListModel> GetChargeBackApprovalSubList(int workFlowRuleId, int? chargeBackType);
        ResponseModel AppOrDelClientChargeBacks(ChargeBackApproveDeleteModel rec);
    }

    /// <summary>
    /// Client approvals (phase I, II, final) and the pending terms changes, transfers and charge-backs.
    /// </summary>
    public class Approval : IApproval
    {
        /// <summary>
        /// Lists clients at one ApprovalPhase with their sub-loan names and total credit limit,
        /// which is 0 when there are no sub-loans. Each lateral join takes the newest
        /// ClientApproval row for phase 1 or phase 2, so a repeated approval shows the latest
        /// approver and comment.
        /// </summary>
        private const string ClientSql = @"SELECT c.Id, c.ClientNo, c.ClientName, c.CreatedDate,
                (SELECT string_agg(s.SubLoanName, ', ' ORDER BY s.Id) FROM SubLoan s WHERE s.ClientId = c.Id) AS SubLoanNames,
                (SELECT COALESCE(SUM(s.CreditLimit), 0) FROM SubLoan s WHERE s.ClientId = c.Id) AS TotalCreditLimit,
                u1.UserName AS PhaseIApprovedBy, a1.ApprovalDate AS PhaseIApprovedDate, a1.Comment AS PhaseIComment,
                u2.UserName AS PhaseIIApprovedBy, a2.ApprovalDate AS PhaseIIApprovedDate, a2.Comment AS PhaseIIComment
            FROM Client c
            LEFT JOIN LATERAL (SELECT * FROM ClientApproval a WHERE a.ClientId = c.Id AND a.Phase = 1 ORDER BY a.Id DESC LIMIT 1) a1 ON true
            LEFT JOIN AppUser u1 ON u1.Id = a1.UserId
            LEFT JOIN LATERAL (SELECT * FROM ClientApproval a WHERE a.ClientId = c.Id AND a.Phase = 2 ORDER BY a.Id DESC LIMIT 1) a2 ON true
            LEFT JOIN AppUser u2 ON u2.Id = a2.UserId
            WHERE c.ApprovalPhase = @Phase ORDER BY c.ClientName";

        /// <summary>
        /// Appended after the FROM clause of both charge-back lists. The int cast gives a null type
        /// parameter a type, so a null type lists every pending charge-back of the workflow rule.
        /// </summary>
        private const string ChargeBackWhere = @" WHERE b.Status = 'Pending' AND b.WorkFlowRuleId = @WorkFlowRuleId
            AND (@ChargeBackType::int IS NULL OR b.ChargeBackType = @ChargeBackType)";

        public IEnumerable<ApprovalPhaseIModel> GetApprovalPhaseIList()
        {
            return DbHelper.Query<ApprovalPhaseIModel>(ClientSql, new { Phase = 0 });
        }

        public IEnumerable<ApprovalPhaseIIModel> GetApprovalPhaseIIList()
        {
            return DbHelper.Query<ApprovalPhaseIIModel>(ClientSql, new { Phase = 1 });
        }

        public IEnumerable<FinalApprovalModel> GetFinalApprovalList()
        {
            return DbHelper.Query<FinalApprovalModel>(ClientSql, new { Phase = 2 });
        }

        public ResponseModel Save(ApprovalModel model)
        {
            return ApproveClients(model, 1);
        }

        public ResponseModel SaveApprovalII(ApprovalModel model)
        {
            return ApproveClients(model, 2);
        }

        public ResponseModel SaveFinal(ApprovalModel model)
        {
            // Phase 3 is final, and at this step ApproveClients also sets the client status to
            // Active.
            return ApproveClients(model, 3);
        }

        public ResponseModel DeleteFinalApproval(ApprovalModel model)
        {
            // Removes only clients that are not yet finally approved, together with their
            // sub-loans, in one statement. The sub-loan delete runs even though its CTE is never
            // selected, and the count is of clients deleted.
            var count = DbHelper.Scalar<int>(@"WITH c AS (DELETE FROM Client WHERE Id = ANY(@Ids) AND ApprovalPhase < 3 RETURNING Id),
                s AS (DELETE FROM SubLoan WHERE ClientId IN (SELECT Id FROM c))
                SELECT count(*)::int FROM c", new { Ids = Ids(model.Ids) });
            return Result(count, "deleted");
        }

        public IEnumerable<TermChangeApprovalListModel> GetTermChangeApprovalList()
        {
            return DbHelper.Query<TermChangeApprovalListModel>(@"SELECT t.Id, t.InvoiceId, i.InvoiceNo, c.ClientName, cu.CustomerName,
                    i.Amount AS InvoiceAmount, COALESCE(t.OldTerms, ot.TermName) AS OldTerms, COALESCE(t.NewTerms, nt.TermName) AS NewTerms,
                    u.UserName AS RequestedBy, t.CreatedDate AS RequestDate, t.Comment
                FROM TermChange t JOIN Invoice i ON i.Id = t.InvoiceId JOIN Client c ON c.Id = i.ClientId
                LEFT JOIN Terms ot ON ot.Id = t.OldTermsId LEFT JOIN Terms nt ON nt.Id = t.NewTermsId
                LEFT JOIN Customer cu ON cu.Id = i.CustomerId LEFT JOIN AppUser u ON u.Id = t.CreatedBy
                WHERE t.Status = 'Pending' ORDER BY t.Id");
        }

        public ResponseModel AppOrDelTermsChange(TermsChangeUpdateModel rec)
        {
            // Copies the requested terms and due date onto each invoice and keeps the current
            // value wherever the request leaves one null. A new due date changes how that invoice
            // ages.
            return AppOrDel("TermChange", rec, @"UPDATE Invoice i SET TermsId = COALESCE(t.NewTermsId, i.TermsId), DueDate = COALESCE(t.NewDueDate, i.DueDate)
                FROM TermChange t WHERE t.InvoiceId = i.Id AND t.Id = ANY(@Ids)");
        }

        public IEnumerable<ClientTransferListModel> GetClientTransferList()
        {
            return DbHelper.Query<ClientTransferListModel>(@"SELECT t.Id, t.ClientId, c.ClientName, f.SubLoanName AS FromSubLoanName,
                    s.SubLoanName AS ToSubLoanName, t.Amount, t.TransferDate, u.UserName AS RequestedBy, t.Comment
                FROM ClientTransfer t JOIN Client c ON c.Id = t.ClientId
                LEFT JOIN SubLoan f ON f.Id = t.FromSubLoanId LEFT JOIN SubLoan s ON s.Id = t.ToSubLoanId
                LEFT JOIN AppUser u ON u.Id = t.CreatedBy
                WHERE t.Status = 'Pending' ORDER BY t.Id");
        }

        public ResponseModel AppOrDelClientTransfer(OtherApprovalUpdateModel rec)
        {
            // Posts a pair of loan transactions per transfer. A transfer of 500 becomes -500 on
            // the source sub-loan and +500 on the destination, both dated on the transfer date and
            // described with the transfer id.
            return AppOrDel("ClientTransfer", rec, @"INSERT INTO LoanTransaction (ClientId, SubLoanId, TransactionDate, TransactionType, Amount, Description, CreatedBy)
                SELECT ClientId, FromSubLoanId, TransferDate, 'Transfer Out', -Amount, 'Client transfer ' || Id, @UserId FROM ClientTransfer WHERE Id = ANY(@Ids)
                UNION ALL
                SELECT ClientId, ToSubLoanId, TransferDate, 'Transfer In', Amount, 'Client transfer ' || Id, @UserId FROM ClientTransfer WHERE Id = ANY(@Ids)");
        }

        public IEnumerable<ParticipantApprovalModel> GetParticipantApprovalList()
        {
            return DbHelper.Query<ParticipantApprovalModel>(@"SELECT t.Id, f.ParticipantName AS FromParticipantName, p.ParticipantName AS ToParticipantName,
                    c.ClientName, s.SubLoanName, t.Amount, t.TransferDate, u.UserName AS RequestedBy, t.Comment
                FROM ParticipantTransfer t JOIN SubLoan s ON s.Id = t.SubLoanId JOIN Client c ON c.Id = s.ClientId
                LEFT JOIN Participant f ON f.Id = t.FromParticipantId LEFT JOIN Participant p ON p.Id = t.ToParticipantId
                LEFT JOIN AppUser u ON u.Id = t.CreatedBy
                WHERE t.Status = 'Pending' ORDER BY t.Id");
        }

        public ResponseModel AppOrDelParticipantTransfer(OtherApprovalUpdateModel rec)
        {
            // First creates a destination participant row for each sub-loan that lacks one, then
            // adds each participant's net movement. Transfers of 100 from A to B and of 40 from B
            // to C on one sub-loan net to A -100, B +60 and C +40, so each participant is updated
            // once.
            return AppOrDel("ParticipantTransfer", rec, @"INSERT INTO ParticipantSubLoan (ParticipantId, SubLoanId)
                SELECT DISTINCT t.ToParticipantId, t.SubLoanId FROM ParticipantTransfer t WHERE t.Id = ANY(@Ids)
                AND NOT EXISTS (SELECT 1 FROM ParticipantSubLoan p WHERE p.ParticipantId = t.ToParticipantId AND p.SubLoanId = t.SubLoanId);
                UPDATE ParticipantSubLoan p SET Amount = p.Amount + x.Amount FROM (SELECT ParticipantId, SubLoanId, SUM(Amount) AS Amount FROM
                (SELECT FromParticipantId AS ParticipantId, SubLoanId, -Amount AS Amount FROM ParticipantTransfer WHERE Id = ANY(@Ids)
                 UNION ALL
                 SELECT ToParticipantId, SubLoanId, Amount FROM ParticipantTransfer WHERE Id = ANY(@Ids)) u GROUP BY 1, 2) x
                WHERE p.ParticipantId = x.ParticipantId AND p.SubLoanId = x.SubLoanId");
        }

        public IEnumerable<ChargeBackApprovalOverallListModel> GetChargeBackApprovalOverallList(int workFlowRuleId, int? chargeBackType)
        {
            // One row per client and charge-back type, with the count and summed amount of pending
            // charge-backs. The sub-list returns the same charge-backs one by one.
            return DbHelper.Query<ChargeBackApprovalOverallListModel>(@"SELECT c.Id AS ClientId, c.ClientNo, c.ClientName, b.ChargeBackType,
                    count(*)::int AS ChargeBackCount, SUM(b.Amount) AS TotalAmount
                FROM ChargeBack b JOIN Client c ON c.Id = b.ClientId" + ChargeBackWhere + @"
                GROUP BY c.Id, c.ClientNo, c.ClientName, b.ChargeBackType ORDER BY c.ClientName",
                new { WorkFlowRuleId = workFlowRuleId, ChargeBackType = chargeBackType });
        }

        public IEnumerable<ChargeBackApprovalListModel> GetChargeBackApprovalSubList(int workFlowRuleId, int? chargeBackType)
        {
            return DbHelper.Query<ChargeBackApprovalListModel>(@"SELECT b.Id, b.ClientId, c.ClientName, cu.CustomerName, i.InvoiceNo, b.ReasonCode,
                    b.ChargeBackType, b.Amount, b.ChargeBackDate, u.UserName AS RequestedBy, b.Comment
                FROM ChargeBack b JOIN Client c ON c.Id = b.ClientId LEFT JOIN Customer cu ON cu.Id = b.CustomerId
                LEFT JOIN Invoice i ON i.Id = b.InvoiceId LEFT JOIN AppUser u ON u.Id = b.CreatedBy" + ChargeBackWhere + @"
                ORDER BY c.ClientName, b.Id",
                new { WorkFlowRuleId = workFlowRuleId, ChargeBackType = chargeBackType });
        }

        public ResponseModel AppOrDelClientChargeBacks(ChargeBackApproveDeleteModel rec)
        {
            // Posts each approved charge-back as a loan transaction. The sub-loan comes from the
            // linked invoice and is null without one, and the description is the reason code's
            // text when the code is known, otherwise the code itself.
            return AppOrDel("ChargeBack", rec, @"INSERT INTO LoanTransaction (ClientId, SubLoanId, CustomerId, InvoiceId, TransactionType, ChargeBackType, Amount, Description, CreatedBy)
                SELECT b.ClientId, i.SubLoanId, b.CustomerId, b.InvoiceId, 'ChargeBack', b.ChargeBackType, b.Amount, COALESCE(r.Description, b.ReasonCode), @UserId
                FROM ChargeBack b LEFT JOIN Invoice i ON i.Id = b.InvoiceId LEFT JOIN ChargeBackCode r ON r.Code = b.ReasonCode WHERE b.Id = ANY(@Ids)");
        }

        private static ResponseModel ApproveClients(ApprovalModel model, int phase)
        {
            // A client moves only from the phase just below, so repeating or skipping a step
            // updates nothing. The insert runs over the rows the update returned, and its row
            // count, one per client moved, is the reported count.
            var count = DbHelper.Execute(@"WITH c AS (UPDATE Client SET ApprovalPhase = @Phase, Status = CASE WHEN @Phase = 3 THEN 'Active' ELSE Status END, ModifiedBy = @UserId, ModifiedDate = now()
                    WHERE Id = ANY(@Ids) AND ApprovalPhase = @Phase - 1 RETURNING Id)
                INSERT INTO ClientApproval (ClientId, Phase, UserId, Comment) SELECT Id, @Phase, @UserId, @Comment FROM c",
                new { Ids = Ids(model.Ids), Phase = phase, model.UserId, model.Comment });
            return Result(count, "approved");
        }

        private static ResponseModel AppOrDel(string table, OtherApprovalUpdateModel rec, string onApprove)
        {
            return DbHelper.Transaction((conn, tx) =>
            {
                // Only rows still Pending change, so ids that were already handled are skipped.
                // Deleting is a status change, not a row removal, and a null comment keeps the
                // stored one.
                var ids = conn.Query<int>("UPDATE " + table + @" SET Status = @Status, ApprovedBy = @UserId, ApprovedDate = now(), Comment = COALESCE(@Comment, Comment)
                    WHERE Id = ANY(@Ids) AND Status = 'Pending' RETURNING Id",
                    new { Ids = Ids(rec.Ids), rec.UserId, rec.Comment, Status = rec.IsApprove ? "Approved" : "Deleted" }, tx).ToArray();
                if (rec.IsApprove && ids.Length > 0)
                {
                    // The approval statement gets only the ids just changed, so a row approved
                    // earlier is not posted again.
                    conn.Execute(onApprove, new { Ids = ids, rec.UserId }, tx);
                }
                return Result(ids.Length, rec.IsApprove ? "approved" : "deleted");
            });
        }

        internal static int[] Ids(IEnumerable<int> ids)
        {
            return (ids ?? Enumerable.Empty<int>()).ToArray();
        }

        internal static ResponseModel Result(int count, string action)
        {
            // Success carries the affected count in Id, not a record id. Zero rows always reports
            // that no pending record was found, whatever the action.
            return count > 0
                ? new ResponseModel { Id = count, Status = (int)Status.Success, Message = count + " record(s) " + action }
                : new ResponseModel { Status = (int)Status.Fail, Message = "No pending record found" };
        }
    }
}
