/*
 * Queries the notes of one entity, newest first, and saves new or edited notes through
 * ClientSql.Save.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface INotesHistory
    {
        IEnumerable<NotesHistoryListModel> GetNotesHistoryList(int typeId, int typeValue);
        ResponseModel SaveNotes(NotesHistoryModel model);
    }

    /// <summary>
    /// Notes kept for an entity (TypeId the kind, TypeValue its id), newest first.
    /// </summary>
    public class NotesHistory : INotesHistory
    {
        public IEnumerable<NotesHistoryListModel> GetNotesHistoryList(int typeId, int typeValue)
        {
            // The LEFT JOIN keeps notes that have no matching AppUser row. In PostgreSQL the name
            // concatenation is null if either FirstName or LastName is null, and then UserName is
            // shown instead. Id DESC orders notes that share a CreatedDate.
            return DbHelper.Query<NotesHistoryListModel>(
                @"SELECT n.Id, n.Notes, COALESCE(u.FirstName || ' ' || u.LastName, u.UserName) AS CreatedByName, n.CreatedDate
                  FROM NotesHistory n LEFT JOIN AppUser u ON u.Id = n.CreatedBy
                  WHERE n.TypeId = @typeId AND n.TypeValue = @typeValue ORDER BY n.CreatedDate DESC, n.Id DESC",
                new { typeId, typeValue });
        }

        public ResponseModel SaveNotes(NotesHistoryModel model)
        {
            // The insert records the caller's UserId as CreatedBy. The update statement changes
            // only the Notes text.
            return ClientSql.Save(model.Id,
                "INSERT INTO NotesHistory (TypeId, TypeValue, Notes, CreatedBy) VALUES (@TypeId, @TypeValue, @Notes, @UserId)",
                "UPDATE NotesHistory SET Notes = @Notes",
                model);
        }
    }
}
