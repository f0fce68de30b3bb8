/*
 * Searches archived assignments and restores or deletes them in bulk. Both bulk actions go through
 * Change, which rejects an empty selection before any database call and runs the action in one
 * transaction. Each statement ignores ids of assignments that are not archived.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IAssignmentArchiveList
    {
        IEnumerable<AssignmentArchiveListModel> getAssignmentArchiveFilteredList(AssignmentArchiveSearchModel searchvalues);
        ResponseModel deleteAssignmentsArchiveList(DeleteBaseModel assignmentsIds);
        ResponseModel restoreAssignmentsArchiveList(RestoreModel assignmentsIds);
    }

    /// <summary>
    /// Archived assignments: search, restore to the active list, or delete with their invoices.
    /// </summary>
    public class AssignmentArchiveList : IAssignmentArchiveList
    {
        public IEnumerable<AssignmentArchiveListModel> getAssignmentArchiveFilteredList(AssignmentArchiveSearchModel searchvalues)
        {
            // Each filter is skipped when its value is null, and the casts give null parameters a
            // type. The date range is inclusive at both ends, and results are listed newest first.
            return DbHelper.Query<AssignmentArchiveListModel>(Assignment.Select + @"a.IsArchived
                AND (@ClientId::int IS NULL OR a.ClientId = @ClientId)
                AND (@AssignmentNumber::text IS NULL OR a.AssignmentNo = @AssignmentNumber)
                AND (@FromDate::date IS NULL OR a.AssignmentDate >= @FromDate::date)
                AND (@ToDate::date IS NULL OR a.AssignmentDate <= @ToDate::date)
                ORDER BY a.AssignmentDate DESC, a.Id DESC",
                new { searchvalues.ClientId, searchvalues.AssignmentNumber, searchvalues.FromDate, searchvalues.ToDate });
        }

        public ResponseModel deleteAssignmentsArchiveList(DeleteBaseModel assignmentsIds)
        {
            return Change(assignmentsIds.Ids, "deleted", (conn, tx, ids) =>
            {
                // Invoices go first, matched through archived assignments only, and then the
                // assignments themselves; the count returned is of assignments deleted.
                conn.Execute("DELETE FROM Invoice WHERE AssignmentId IN (SELECT Id FROM Assignment WHERE Id = ANY(@ids) AND IsArchived)", new { ids }, tx);
                return conn.Execute("DELETE FROM Assignment WHERE Id = ANY(@ids) AND IsArchived", new { ids }, tx);
            });
        }

        public ResponseModel restoreAssignmentsArchiveList(RestoreModel assignmentsIds)
        {
            // Clears both the flag and the date, so the assignment shows again in the unarchived
            // lists.
            return Change(assignmentsIds.Ids, "restored", (conn, tx, ids) =>
                conn.Execute("UPDATE Assignment SET IsArchived = false, ArchivedDate = NULL WHERE Id = ANY(@ids) AND IsArchived", new { ids }, tx));
        }

        private static ResponseModel Change(List<int> ids, string done, System.Func<System.Data.IDbConnection, System.Data.IDbTransaction, int[], int> change)
        {
            if (ids == null || ids.Count == 0)
            {
                return new ResponseModel { Status = (int)Status.Fail, Message = "Select at least one assignment" };
            }
            var count = DbHelper.Transaction((conn, tx) => change(conn, tx, ids.ToArray()));
            // Zero means none of the given ids was an archived assignment.
            return count == 0
                ? new ResponseModel { Status = (int)Status.Fail, Message = "No archived assignment was " + done }
                : new ResponseModel { Status = (int)Status.Success, Message = count + " assignment(s) " + done };
        }
    }
}
