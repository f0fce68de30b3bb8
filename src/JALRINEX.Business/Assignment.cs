/*
 * Saves invoice assignments, lists them and records the approver's decision. An assignment is New
 * when saved and Submitted when sent for approval, then becomes Approved or Rejected; only New or
 * Rejected assignments that are not archived can be edited again. SubmitAssignment writes the
 * header, its invoices through Invoice.Save and the assignment amount in one DbHelper transaction.
 * Select ends in WHERE and is completed by each caller, here and in the archive list.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IAssignment
    {
        ResponseModel SubmitAssignment(AssignmentModel assignment);
        AssignmentModel GetAssignmentById(int assignmentId, string screenAccessbility);
        ResultModel GetAssignmentDetails(int assignmentId);
        IEnumerable<InvoiceModel> GetInvoicesForAssignment(int assignmentId);
        IEnumerable<BaseLookup> GetNonSubmittedAssignmentNumberLookup();
        IEnumerable<BaseLookup> GetArchiveAssignmentNumberLookup();
        IEnumerable<BaseLookup> GetAssignmentDocumentTypeLookUp();
        IEnumerable<AssignmentApprovalModel> GetAssignmentApprovalList();
        ResponseModel SubmitApproverActionForAssignment(AssignmentApproverActionModel approveraction);
    }

    /// <summary>
    /// Assignments of invoices: saved as New, submitted for approval, then approved or rejected.
    /// </summary>
    public class Assignment : IAssignment
    {
        /// <summary>
        /// Callers append a condition after the trailing WHERE. IsSubmitted is true for every
        /// status except New, and the invoice count and total are computed per assignment, with 0
        /// when it has no invoices.
        /// </summary>
        internal const string Select = @"SELECT a.Id, a.AssignmentNo AS AssignmentNumber, a.AssignmentDate, a.ClientId, c.ClientName, a.Status AS StatusName,
                a.DocumentTypeId, d.DocumentType, a.Comments, a.ApproverNotes, a.ArchivedDate, a.Status <> 'New' AS IsSubmitted,
                (SELECT count(*) FROM Invoice i WHERE i.AssignmentId = a.Id)::int AS InvoiceCount,
                COALESCE((SELECT sum(i.Amount) FROM Invoice i WHERE i.AssignmentId = a.Id), 0) AS TotalAmount,
                ae.Name AS AccountExecutive
            FROM Assignment a
            JOIN Client c ON c.Id = a.ClientId
            LEFT JOIN AssignmentDocumentType d ON d.Id = a.DocumentTypeId
            LEFT JOIN AccountExecutive ae ON ae.Id = c.AccountExecutiveId
            WHERE ";

        public ResponseModel SubmitAssignment(AssignmentModel assignment)
        {
            var status = assignment.IsSubmitted ? "Submitted" : "New";
            string refused = null;
            int id;
            try
            {
                id = DbHelper.Transaction((conn, tx) =>
                {
                    var assignmentId = assignment.Id;
                    // An existing assignment is updated only while it is New or Rejected and not
                    // archived. When no row matches, the callback returns 0, which becomes the
                    // failure message below.
                    if (assignmentId > 0)
                    {
                        if (conn.Execute(@"UPDATE Assignment SET ClientId = @ClientId, AssignmentDate = COALESCE(@AssignmentDate, AssignmentDate), DocumentTypeId = @DocumentTypeId,
                                Comments = @Comments, Status = @status WHERE Id = @Id AND Status IN ('New', 'Rejected') AND NOT IsArchived",
                                new { assignment.ClientId, assignment.AssignmentDate, assignment.DocumentTypeId, assignment.Comments, status, assignment.Id }, tx) == 0)
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        // A new assignment is linked to the client's lowest sub-loan id and is
                        // dated today when no date is given.
                        assignmentId = conn.ExecuteScalar<int>(@"INSERT INTO Assignment (ClientId, SubLoanId, AssignmentDate, DocumentTypeId, Comments, Status, CreatedBy)
                            VALUES (@ClientId, (SELECT min(Id) FROM SubLoan WHERE ClientId = @ClientId), COALESCE(@AssignmentDate, current_date), @DocumentTypeId, @Comments, @status, @UserId)
                            RETURNING Id", new { assignment.ClientId, assignment.AssignmentDate, assignment.DocumentTypeId, assignment.Comments, status, assignment.UserId }, tx);
                        // The number depends on the generated id, so it is set in a second
                        // statement: a null number becomes the id as text, so id 57 gives "57".
                        conn.Execute("UPDATE Assignment SET AssignmentNo = COALESCE(@AssignmentNumber, Id::text) WHERE Id = @assignmentId",
                            new { assignment.AssignmentNumber, assignmentId }, tx);
                    }
                    foreach (var invoice in assignment.Invoices ?? new List<InvoiceModel>())
                    {
                        // Each invoice is tied to this assignment and its client before saving,
                        // overriding whatever the caller sent.
                        invoice.AssignmentId = assignmentId;
                        invoice.ClientId = assignment.ClientId;
                        if (Invoice.Save(conn, tx, invoice) == 0)
                        {
                            refused = "Invoice number " + invoice.InvoiceNo + " already exists for this customer or the invoice is paid";
                            // Throwing leaves the transaction callback at the first refused
                            // invoice, so the later invoices and the amount update do not run;
                            // refused carries the message out.
                            throw new System.OperationCanceledException(refused);
                        }
                    }
                    // Runs after all invoices are saved, so the stored amount covers the whole
                    // set.
                    Invoice.UpdateAssignmentAmount(conn, tx, assignmentId);
                    return assignmentId;
                });
            }
            catch (System.OperationCanceledException) when (refused != null)
            {
                // The filter catches only the refusal raised above, and other exceptions
                // propagate. For a new assignment the returned Id is 0.
                return new ResponseModel { Id = assignment.Id, Status = (int)Status.Fail, Message = refused };
            }
            return id == 0
                ? new ResponseModel { Status = (int)Status.Fail, Message = "Only new or rejected assignments can be changed" }
                : new ResponseModel { Id = id, Status = (int)Status.Success, Message = "Assignment " + (assignment.IsSubmitted ? "submitted for approval" : "saved") };
        }

        public AssignmentModel GetAssignmentById(int assignmentId, string screenAccessbility)
        {
            var assignment = DbHelper.Single<AssignmentModel>(Select + "a.Id = @assignmentId", new { assignmentId });
            if (assignment != null)
            {
                // Invoices are loaded only when the assignment exists, so a null passes through
                // and GetAssignmentDetails reports it as not found.
                assignment.Invoices = GetInvoicesForAssignment(assignmentId).ToList();
            }
            return assignment;
        }

        public ResultModel GetAssignmentDetails(int assignmentId)
        {
            var assignment = GetAssignmentById(assignmentId, null);
            return assignment == null
                ? new ResultModel { Status = (int)Status.Fail, Message = "Assignment not found" }
                : new ResultModel { Status = (int)Status.Success, Data = assignment };
        }

        public IEnumerable<InvoiceModel> GetInvoicesForAssignment(int assignmentId)
        {
            return Invoice.Query("i.AssignmentId = @assignmentId ORDER BY i.InvoiceNo", new { assignmentId });
        }

        public IEnumerable<BaseLookup> GetNonSubmittedAssignmentNumberLookup()
        {
            // Lists only New assignments that are not archived; Rejected ones are left out.
            return NumberLookup("a.Status = 'New' AND NOT a.IsArchived");
        }

        public IEnumerable<BaseLookup> GetArchiveAssignmentNumberLookup()
        {
            return NumberLookup("a.IsArchived");
        }

        public IEnumerable<BaseLookup> GetAssignmentDocumentTypeLookUp()
        {
            return DbHelper.Query<BaseLookup>("SELECT DocumentType AS text, Id::text AS value FROM AssignmentDocumentType ORDER BY DocumentType");
        }

        public IEnumerable<AssignmentApprovalModel> GetAssignmentApprovalList()
        {
            // Submitted, unarchived assignments awaiting a decision, oldest first.
            return DbHelper.Query<AssignmentApprovalModel>(Select + "a.Status = 'Submitted' AND NOT a.IsArchived ORDER BY a.AssignmentDate, a.Id");
        }

        public ResponseModel SubmitApproverActionForAssignment(AssignmentApproverActionModel approveraction)
        {
            var status = approveraction.IsApproved ? "Approved" : "Rejected";
            // Only a Submitted assignment can be decided; a rejected one becomes editable again
            // through SubmitAssignment.
            var count = DbHelper.Execute(@"UPDATE Assignment SET Status = @status, ApproverNotes = @Notes, ApprovedBy = @UserId, ApprovedDate = now()
                WHERE Id = @AssignmentId AND Status = 'Submitted'", new { status, approveraction.Notes, approveraction.UserId, approveraction.AssignmentId });
            return count == 0
                ? new ResponseModel { Id = approveraction.AssignmentId, Status = (int)Status.Fail, Message = "Assignment is not awaiting approval" }
                : new ResponseModel { Id = approveraction.AssignmentId, Status = (int)Status.Success, Message = "Assignment " + status.ToLower() };
        }

        private static IEnumerable<BaseLookup> NumberLookup(string condition)
        {
            return DbHelper.Query<BaseLookup>("SELECT a.AssignmentNo AS text, a.Id::text AS value FROM Assignment a WHERE " + condition + " ORDER BY a.Id");
        }
    }
}
