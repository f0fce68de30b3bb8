/*
 * Moves client fundings through Pending, ApprovedI, Funded and Deleted, each step an UPDATE
 * guarded by the current status. ApproveII posts the funded amounts to LoanTransaction in the same
 * transaction as the status change, and Delete reverses those postings before marking the row
 * deleted; both take the table name and the ledger SQL as arguments. GetAvailableAmount nets the
 * ledger and open fundings against the sub-loan's borrowing base.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientFunding
    {
        IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalI();
        IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalII();
        ResponseModel ApproveFundingI(ApprovalModel model);
        ResponseModel FundingApprovalII(IEnumerable<ClientFundingApprovalIIModel> model);
        ResponseModel DeleteClientFund(ClientFundDeleteModel rec);
        IEnumerable<FundingHistoryListModel> GetClientFundingHistory(FundingHistorySearchModel searchvalues);
        FundingHistoryLookupModel GetFundingHistoryLookup();
        ResultModel GetFeeTypeLookup(int clientId);
        string GetSubLoanTypeName(int typeId);
        decimal GetAvailableAmount(int clientId, int subloanSetupId);
    }

    /// <summary>
    /// Client fundings: request, approval I, approval II (posts the advance to the loan), history and delete.
    /// The static helpers serve the participant fundings too, which run through the same states.
    /// </summary>
    public class ClientFunding : IClientFunding
    {
        /// <summary>
        /// Also feeds the history status lookup, so a status must be listed here to be selectable
        /// as a filter.
        /// </summary>
        internal static readonly string[] Statuses = { "Pending", "ApprovedI", "Funded", "Deleted" };

        /// <summary>
        /// Left joins keep fundings without a sub-loan, fee type or approver; the inner join to
        /// Client drops fundings whose client row is gone.
        /// </summary>
        private const string Select = @"SELECT f.Id, f.ClientId, c.ClientNo, c.ClientName, f.SubLoanId, s.SubLoanName, ft.FeeTypeName AS FeeType,
                f.Amount, f.FeeAmount, f.RequestDate, f.FundingDate, f.Status, u.UserName AS RequestedBy, a.UserName AS ApprovedIBy, f.Comment
            FROM ClientFunding f JOIN Client c ON c.Id = f.ClientId LEFT JOIN SubLoan s ON s.Id = f.SubLoanId
            LEFT JOIN FundingFeeType ft ON ft.Id = f.FeeTypeId
            LEFT JOIN AppUser u ON u.Id = f.CreatedBy LEFT JOIN AppUser a ON a.Id = f.ApprovedIBy";

        public IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalI()
        {
            return DbHelper.Query<ClientFundingApprovalModel>(Select + " WHERE f.Status = 'Pending' ORDER BY f.Id");
        }

        public IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalII()
        {
            return DbHelper.Query<ClientFundingApprovalModel>(Select + " WHERE f.Status = 'ApprovedI' ORDER BY f.Id");
        }

        public ResponseModel ApproveFundingI(ApprovalModel model)
        {
            return ApproveI("ClientFunding", model);
        }

        public ResponseModel FundingApprovalII(IEnumerable<ClientFundingApprovalIIModel> model)
        {
            // Posts an Advance row for the amount and, only when FeeAmount is not 0, a Fee row;
            // both carry ClientFundingId so that a delete can find and reverse them.
            return ApproveII("ClientFunding", model, @"INSERT INTO LoanTransaction (ClientId, SubLoanId, TransactionType, FeeTypeId, Amount, Description, CreatedBy, ClientFundingId)
                SELECT ClientId, SubLoanId, 'Advance', NULL, Amount, 'Client funding ' || Id, @UserId, Id FROM ClientFunding WHERE Id = @Id
                UNION ALL
                SELECT ClientId, SubLoanId, 'Fee', FeeTypeId, FeeAmount, 'Funding fee ' || Id, @UserId, Id FROM ClientFunding WHERE Id = @Id AND FeeAmount <> 0");
        }

        public ResponseModel DeleteClientFund(ClientFundDeleteModel rec)
        {
            // The CTE flags every unreversed posting of the funding as reversed and inserts a copy
            // with the amount negated and ReversalOfId pointing at it, so the pair nets to zero.
            // Running it again adds nothing, since reversed rows are skipped.
            return Delete("ClientFunding", rec, @"WITH o AS (UPDATE LoanTransaction SET IsReversed = true WHERE ClientFundingId = @Id AND NOT IsReversed RETURNING *)
                INSERT INTO LoanTransaction (ClientId, SubLoanId, TransactionType, FeeTypeId, Amount, Description, IsReversed, ReversalOfId, CreatedBy, ClientFundingId)
                SELECT ClientId, SubLoanId, TransactionType, FeeTypeId, -Amount, 'Reversal: ' || Description, true, Id, @UserId, ClientFundingId FROM o");
        }

        public IEnumerable<FundingHistoryListModel> GetClientFundingHistory(FundingHistorySearchModel searchvalues)
        {
            // Each null search value switches its filter off through the casts here and in
            // HistoryWhere; results come newest first.
            return DbHelper.Query<FundingHistoryListModel>(Select + HistoryWhere + " AND (@ClientId::int IS NULL OR f.ClientId = @ClientId) ORDER BY f.Id DESC", searchvalues);
        }

        public FundingHistoryLookupModel GetFundingHistoryLookup()
        {
            return new FundingHistoryLookupModel
            {
                ClientLookup = DbHelper.Query<BaseLookup>("SELECT ClientName AS text, Id::text AS value FROM Client ORDER BY ClientName"),
                SubLoanLookup = DbHelper.Query<BaseLookup>("SELECT SubLoanName AS text, Id::text AS value FROM SubLoan ORDER BY SubLoanName"),
                StatusLookup = Statuses.Select(s => new BaseLookup { text = s, value = s }).ToList()
            };
        }

        public ResultModel GetFeeTypeLookup(int clientId)
        {
            return new ResultModel
            {
                Status = (int)Status.Success,
                Data = new
                {
                    FeeTypeLookup = DbHelper.Query<BaseLookup>("SELECT FeeTypeName || ' (' || FeeAmount || ')' AS text, Id::text AS value FROM FundingFeeType ORDER BY Id"),
                    SubLoanLookup = DbHelper.Query<BaseLookup>("SELECT SubLoanName AS text, Id::text AS value FROM SubLoan WHERE ClientId = @ClientId AND IsActive ORDER BY SubLoanName", new { ClientId = clientId })
                }
            };
        }

        public string GetSubLoanTypeName(int typeId)
        {
            return DbHelper.Scalar<string>("SELECT SubLoanName FROM SubLoan WHERE Id = @Id", new { Id = typeId });
        }

        public decimal GetAvailableAmount(int clientId, int subloanSetupId)
        {
            // The borrowing base is the lesser of the credit limit and AdvanceRate percent of
            // open, eligible, factored invoices; the ledger sum and open Pending or ApprovedI
            // fundings with their fees are subtracted, and the result is rounded to 2 places.
            // Invoices with no sub-loan count toward every sub-loan of the client. Example: limit
            // 100000, rate 80 and open 50000 give 40000; less a ledger of 15000 and a pending 5000
            // plus 100 fee leaves 19900.
            return DbHelper.Scalar<decimal>(@"SELECT ROUND(LEAST(s.CreditLimit, s.AdvanceRate / 100 * COALESCE((SELECT SUM(i.Amount - i.PaidAmount) FROM Invoice i
                    WHERE i.ClientId = s.ClientId AND COALESCE(i.SubLoanId, s.Id) = s.Id AND i.IsFactored AND i.IsEligible AND i.Amount > i.PaidAmount), 0))
                - COALESCE((SELECT SUM(" + Ledger.Signed + @") FROM LoanTransaction t WHERE t.SubLoanId = s.Id), 0)
                - COALESCE((SELECT SUM(f.Amount + f.FeeAmount) FROM ClientFunding f WHERE f.SubLoanId = s.Id AND f.Status IN ('Pending', 'ApprovedI')), 0), 2)
                FROM SubLoan s WHERE s.Id = @Id AND s.ClientId = @ClientId", new { Id = subloanSetupId, ClientId = clientId });
        }

        /// <summary>
        /// Starts with WHERE so callers append AND clauses; the casts give each parameter a type
        /// when it is null.
        /// </summary>
        internal const string HistoryWhere = @" WHERE (@SubLoanId::int IS NULL OR f.SubLoanId = @SubLoanId) AND (@Status::text IS NULL OR f.Status = @Status)
            AND (@FromDate::date IS NULL OR f.RequestDate >= @FromDate) AND (@ToDate::date IS NULL OR f.RequestDate <= @ToDate)";

        internal static ResponseModel ApproveI(string table, ApprovalModel model)
        {
            // Only Pending rows move, so ids already approved or deleted are skipped and not
            // counted; a null Comment keeps the old comment.
            var count = DbHelper.Execute("UPDATE " + table + @" SET Status = 'ApprovedI', ApprovedIBy = @UserId, ApprovedIDate = now(), Comment = COALESCE(@Comment, Comment)
                WHERE Id = ANY(@Ids) AND Status = 'Pending'", new { Ids = Approval.Ids(model.Ids), model.UserId, model.Comment });
            return Approval.Result(count, "approved");
        }

        internal static ResponseModel ApproveII(string table, IEnumerable<ClientFundingApprovalIIModel> model, string onFunded)
        {
            return DbHelper.Transaction((conn, tx) =>
            {
                var count = 0;
                foreach (var rec in model ?? Enumerable.Empty<ClientFundingApprovalIIModel>())
                {
                    // The ApprovedI guard posts each funding at most once: a repeated or
                    // still-pending id updates nothing and skips the ledger insert.
                    if (conn.Execute("UPDATE " + table + @" SET Status = 'Funded', FundingDate = current_date, ApprovedIIBy = @UserId, ApprovedIIDate = now(),
                        Comment = COALESCE(@Comment, Comment) WHERE Id = @Id AND Status = 'ApprovedI'", rec, tx) > 0)
                    {
                        // Runs with rec as its parameters, so the ledger SQL can use @Id and
                        // @UserId from the record.
                        conn.Execute(onFunded, rec, tx);
                        count++;
                    }
                }
                return Approval.Result(count, "funded");
            });
        }

        internal static ResponseModel Delete(string table, ClientFundDeleteModel rec, string onDelete)
        {
            return DbHelper.Transaction((conn, tx) =>
            {
                // The reversal runs before the status change, and also when the funding is already
                // deleted, where it finds no unreversed posting; the reported count covers only
                // the status rows changed.
                conn.Execute(onDelete, rec, tx);
                var count = conn.Execute("UPDATE " + table + " SET Status = 'Deleted', DeletedBy = @UserId, Comment = COALESCE(@Comment, Comment) WHERE Id = @Id AND Status <> 'Deleted'", rec, tx);
                return Approval.Result(count, "deleted");
            });
        }
    }
}
