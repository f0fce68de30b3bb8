/*
 * Lists contingent liabilities by stage and moves selected ones through approval. New liabilities
 * wait as Pending, release or close requests wait as Release Initiated or Close Initiated, and
 * settled ones end as Released or Closed. One approval statement handles every waiting stage.
 * QueueSql is shared with client maintenance, which appends its own WHERE clause.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IContingentLiability
    {
        IEnumerable<BaseLookup> getLiabilityTypeLookUp();
        IEnumerable<ContingentLiabilityQueueModel> getContingentQueueList();
        IEnumerable<ContingentLiabilityQueueModel> getContingentQueueReleaseAndCloseInitiatedList();
        IEnumerable<ContingentLiabilityQueueModel> getContingentReleaseList();
        ResponseModel ContingentLiabilityApproval(ContingentLiabilityApprovalModel model);
    }

    /// <summary>
    /// Contingent liabilities: new ones wait for approval (Pending), active ones may be released or closed
    /// through client maintenance, which again waits for approval.
    /// </summary>
    public class ContingentLiability : IContingentLiability
    {
        /// <summary>
        /// Ends with a space so a WHERE clause can be appended. CreatedByName is the first and last
        /// name, or the user name when both are blank. For example, two nulls give '' after TRIM,
        /// NULLIF turns that into null, and COALESCE falls back to UserName.
        /// </summary>
        internal const string QueueSql = @"SELECT l.*, c.ClientName, s.SubLoanName, t.Name AS LiabilityType,
                COALESCE(NULLIF(TRIM(COALESCE(u.FirstName, '') || ' ' || COALESCE(u.LastName, '')), ''), u.UserName) AS CreatedByName
            FROM ContingentLiability l JOIN Client c ON c.Id = l.ClientId LEFT JOIN SubLoan s ON s.Id = l.SubLoanId
            LEFT JOIN LiabilityType t ON t.Id = l.LiabilityTypeId LEFT JOIN AppUser u ON u.Id = l.CreatedBy ";

        /// <summary>
        /// Lists liabilities in any of the given statuses, ordered by issue date and then Id.
        /// </summary>
        private static List<ContingentLiabilityQueueModel> Queue(params string[] statuses)
        {
            return DbHelper.Query<ContingentLiabilityQueueModel>(QueueSql + "WHERE l.Status = ANY(@statuses) ORDER BY l.IssueDate, l.Id", new { statuses });
        }

        public IEnumerable<BaseLookup> getLiabilityTypeLookUp()
        {
            return DbHelper.Query<BaseLookup>("SELECT Name AS text, Id::text AS value FROM LiabilityType ORDER BY Name");
        }

        public IEnumerable<ContingentLiabilityQueueModel> getContingentQueueList()
        {
            return Queue("Pending");
        }

        public IEnumerable<ContingentLiabilityQueueModel> getContingentQueueReleaseAndCloseInitiatedList()
        {
            return Queue("Release Initiated", "Close Initiated");
        }

        public IEnumerable<ContingentLiabilityQueueModel> getContingentReleaseList()
        {
            return Queue("Released", "Closed");
        }

        public ResponseModel ContingentLiabilityApproval(ContingentLiabilityApprovalModel model)
        {
            // A null or empty selection returns 0 without touching the database. Approving moves
            // Pending to Active, Release Initiated to Released and Close Initiated to Closed.
            // Rejecting moves Pending to Rejected and returns either Initiated request to Active.
            // Rows in other statuses are skipped, so count covers only the liabilities actually
            // moved, and a null Comment keeps the old one.
            var count = model.Ids == null || model.Ids.Count == 0 ? 0 : DbHelper.Execute(
                @"UPDATE ContingentLiability SET ApprovedBy = @UserId, ApprovedDate = now(), Comment = COALESCE(@Comment, Comment),
                    Status = CASE WHEN @IsApproved THEN CASE Status WHEN 'Pending' THEN 'Active' WHEN 'Release Initiated' THEN 'Released' ELSE 'Closed' END
                                  ELSE CASE Status WHEN 'Pending' THEN 'Rejected' ELSE 'Active' END END
                  WHERE Id = ANY(@Ids) AND Status IN ('Pending', 'Release Initiated', 'Close Initiated')", model);
            return count == 0
                ? new ResponseModel { Status = (int)Status.Fail, Message = "No contingent liability awaiting approval was selected" }
                : new ResponseModel { Status = (int)Status.Success, Message = count + (model.IsApproved ? " contingent liability(s) approved" : " contingent liability(s) rejected") };
        }
    }
}
