/*
 * Stores and serves document files for several kinds of entity. Lists, single fetches and deletes
 * are plain SQL through DbHelper. Saving hands both an insert and an update statement, with the
 * model, to ClientSql.Save. The delete's row count goes to ClientSql.Deleted to build the
 * response.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IDocument
    {
        ResponseModel Delete(DeleteBaseModel model);
        IEnumerable<DocumentGridModel> GetClientApprovalDocumentList(int clientSetupId);
        IEnumerable<DocumentGridModel> GetDocumentList(int documentTypeValue, int documentTypeId);
        DocumentLiteModel GetDocumentbyAssignmentId(int id);
        DocumentLiteModel GetDocumentbyId(int id);
        ResponseModel Save(DocumentModel model);
    }

    /// <summary>
    /// Documents stored as bytea, attached to an entity by DocumentTypeId (DocumentType row) and the entity's id (DocumentTypeValue).
    /// Named ClientDocument because controllers also import iTextSharp's Document.
    /// </summary>
    public class ClientDocument : IDocument
    {
        /// <summary>
        /// DocumentTypeId values that the client approval list and the assignment fetch filter on.
        /// </summary>
        private const int ClientApprovalType = 4;
        private const int AssignmentType = 5;

        public ResponseModel Delete(DeleteBaseModel model)
        {
            // A null model or a null id list becomes an empty array, so the statement deletes
            // nothing instead of throwing here.
            return ClientSql.Deleted(DbHelper.Execute("DELETE FROM Document WHERE Id = ANY(@ids)", new { ids = (model?.Ids ?? new List<int>()).ToArray() }));
        }

        public IEnumerable<DocumentGridModel> GetClientApprovalDocumentList(int clientSetupId)
        {
            // Client approval documents are the generic list, with the setup id as
            // DocumentTypeValue.
            return GetDocumentList(clientSetupId, ClientApprovalType);
        }

        public IEnumerable<DocumentGridModel> GetDocumentList(int documentTypeValue, int documentTypeId)
        {
            // Newest first, with Id breaking ties between documents created at the same time. The
            // file bytes are not selected here, and the LEFT JOIN keeps documents whose creator
            // row is missing.
            return DbHelper.Query<DocumentGridModel>(
                @"SELECT d.Id, d.DocumentName, d.Description, d.FileName, u.UserName AS CreatedByName, d.CreatedDate
                  FROM Document d LEFT JOIN AppUser u ON u.Id = d.CreatedBy
                  WHERE d.DocumentTypeId = @documentTypeId AND d.DocumentTypeValue = @documentTypeValue ORDER BY d.CreatedDate DESC, d.Id DESC",
                new { documentTypeValue, documentTypeId });
        }

        public DocumentLiteModel GetDocumentbyAssignmentId(int id)
        {
            // When an assignment has several documents, only the latest by Id is returned.
            return DbHelper.Single<DocumentLiteModel>(
                "SELECT FileName, FileData FROM Document WHERE DocumentTypeId = @type AND DocumentTypeValue = @id ORDER BY Id DESC LIMIT 1", new { id, type = AssignmentType });
        }

        public DocumentLiteModel GetDocumentbyId(int id)
        {
            return DbHelper.Single<DocumentLiteModel>("SELECT FileName, FileData FROM Document WHERE Id = @id", new { id });
        }

        public ResponseModel Save(DocumentModel model)
        {
            // On insert, a missing DocumentName defaults to FileName. On update, a null name, file
            // name or file data keeps the stored value, so details can change without resending
            // the file. Description, however, is always overwritten, even with null.
            return ClientSql.Save(model.Id,
                @"INSERT INTO Document (DocumentTypeId, DocumentTypeValue, DocumentName, Description, FileName, FileData, CreatedBy)
                  VALUES (@DocumentTypeId, @DocumentTypeValue, COALESCE(@DocumentName, @FileName), @Description, @FileName, @FileData, @UserId)",
                @"UPDATE Document SET DocumentName = COALESCE(@DocumentName, DocumentName), Description = @Description,
                    FileName = COALESCE(@FileName, FileName), FileData = COALESCE(@FileData, FileData)",
                model);
        }
    }
}
