/*
 * Reads, saves and deletes a client's owner rows, and keeps one owner row in step with a client
 * contact. Lists and single reads share SelectSql, which leaves out FileData, so the stored
 * document is read only through GetDocumentById.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IOwnerInfo
    {
        ResponseModel Delete(int id);
        DocumentLiteModel GetDocumentById(int id);
        OwnerInfoModel GetOwnerInfo(int id);
        ResultModel GetOwnerInfoList(int clientId);
        IEnumerable<BaseLookup> GetSuffixList();
        ResponseModel Save(OwnerInfoModel model);
        ResponseModel UpdatefromClientContact(ClientContactModel model);
    }

    /// <summary>
    /// Owners of a client, each with an optional document stored in the row.
    /// </summary>
    public class OwnerInfo : IOwnerInfo
    {
        /// <summary>
        /// Suffix text comes from ClientLookupItem through a LEFT JOIN, so an owner without a
        /// SuffixId still appears with a null Suffix. The trailing space lets callers append their
        /// WHERE clause directly.
        /// </summary>
        private const string SelectSql = @"SELECT o.Id, o.ClientId, o.ClientContactId, o.FirstName, o.LastName, o.SuffixId, s.Text AS Suffix, o.SSN,
            o.OwnershipPercent, o.DateOfBirth, o.Address1, o.City, o.StateId, o.Zip, o.Phone, o.Email, o.FileName
            FROM OwnerInfo o LEFT JOIN ClientLookupItem s ON s.Id = o.SuffixId ";

        public ResponseModel Delete(int id)
        {
            return ClientSql.Deleted(DbHelper.Execute("DELETE FROM OwnerInfo WHERE Id = @id", new { id }));
        }

        public DocumentLiteModel GetDocumentById(int id)
        {
            // An owner row without FileData matches nothing here, so it is treated the same as an
            // unknown id.
            return DbHelper.Single<DocumentLiteModel>("SELECT FileName, FileData FROM OwnerInfo WHERE Id = @id AND FileData IS NOT NULL", new { id });
        }

        public OwnerInfoModel GetOwnerInfo(int id)
        {
            return DbHelper.Single<OwnerInfoModel>(SelectSql + "WHERE o.Id = @id", new { id });
        }

        public ResultModel GetOwnerInfoList(int clientId)
        {
            return ClientSql.Result(DbHelper.Query<OwnerInfoModel>(SelectSql + "WHERE o.ClientId = @clientId ORDER BY o.LastName, o.FirstName", new { clientId }));
        }

        public IEnumerable<BaseLookup> GetSuffixList()
        {
            return ClientSql.Lookup("Suffix");
        }

        public ResponseModel Save(OwnerInfoModel model)
        {
            // On update, a null FileName or FileData keeps the stored value, so saving without a
            // new upload leaves the document in place. ClientId and ClientContactId are written
            // only by the insert.
            return ClientSql.Save(model.Id,
                @"INSERT INTO OwnerInfo (ClientId, ClientContactId, FirstName, LastName, SuffixId, SSN, OwnershipPercent, DateOfBirth, Address1, City, StateId,
                    Zip, Phone, Email, FileName, FileData, CreatedBy)
                  VALUES (@ClientId, @ClientContactId, @FirstName, @LastName, @SuffixId, @SSN, @OwnershipPercent, @DateOfBirth, @Address1, @City, @StateId,
                    @Zip, @Phone, @Email, @FileName, @FileData, @UserId)",
                @"UPDATE OwnerInfo SET FirstName = @FirstName, LastName = @LastName, SuffixId = @SuffixId, SSN = @SSN, OwnershipPercent = @OwnershipPercent,
                    DateOfBirth = @DateOfBirth, Address1 = @Address1, City = @City, StateId = @StateId, Zip = @Zip, Phone = @Phone, Email = @Email,
                    FileName = COALESCE(@FileName, FileName), FileData = COALESCE(@FileData, FileData)",
                model);
        }

        public ResponseModel UpdatefromClientContact(ClientContactModel model)
        {
            // Finds the owner already linked to this contact through ClientContactId. When there
            // is none, the id falls back to 0.
            var id = DbHelper.Scalar<int?>("SELECT Id FROM OwnerInfo WHERE ClientContactId = @Id", model) ?? 0;
            // The contact's own Id becomes ClientContactId, so the insert writes the link that the
            // lookup above searches for. Only the name, phone and email are carried over from the
            // contact.
            var owner = new { Id = id, model.ClientId, ClientContactId = model.Id, model.FirstName, model.LastName, model.Phone, model.Email, model.UserId };
            return ClientSql.Save(id,
                @"INSERT INTO OwnerInfo (ClientId, ClientContactId, FirstName, LastName, Phone, Email, CreatedBy)
                  VALUES (@ClientId, @ClientContactId, @FirstName, @LastName, @Phone, @Email, @UserId)",
                "UPDATE OwnerInfo SET FirstName = @FirstName, LastName = @LastName, Phone = @Phone, Email = @Email",
                owner);
        }
    }
}
