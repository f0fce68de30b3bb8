/*
 * Appends notes to a customer and lists them; this class has no way to edit or delete a note.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IMasterCustomerNotes
    {
        ResponseModel AddNotesForCustomer(MasterCustomerNotesModel note);
        IEnumerable<MasterCustomerNotesModel> GetCustomerNotesList(int CustomerId);
    }

    /// <summary>
    /// Notes kept on a master customer, newest first.
    /// </summary>
    public class MasterCustomerNotes : IMasterCustomerNotes
    {
        public ResponseModel AddNotesForCustomer(MasterCustomerNotesModel note)
        {
            // Only the new note's generated Id is returned; the model passed in is left unchanged.
            var id = DbHelper.Scalar<int>("INSERT INTO CustomerNote (CustomerId, Notes, UserId) VALUES (@CustomerId, @Notes, @UserId) RETURNING Id", note);
            return new ResponseModel { Id = id, Status = (int)Status.Success, Message = "Note added." };
        }

        public IEnumerable<MasterCustomerNotesModel> GetCustomerNotesList(int CustomerId)
        {
            // Id DESC breaks ties between notes that share a CreatedDate, so the newest-first
            // order stays the same across calls.
            return DbHelper.Query<MasterCustomerNotesModel>("SELECT * FROM CustomerNote WHERE CustomerId = @CustomerId ORDER BY CreatedDate DESC, Id DESC", new { CustomerId });
        }
    }
}
