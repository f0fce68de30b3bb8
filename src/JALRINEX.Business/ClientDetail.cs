/*
 * Reads and writes the Client row, builds a client header with a summed credit limit and open
 * balance, and returns client lookups filtered in different ways from one shared SELECT. ClientSql
 * holds the response builders and the insert-or-update helper that the client setup classes in
 * this document call, including the other files' Save and Delete methods.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientDetail
    {
        ResultModel GetById(int clientId);
        ClientInformationModel GetClientInfoById(int clientId);
        string GetClientName(int clientId);
        IEnumerable<BaseLookup> GetClientforLookup();
        IEnumerable<BaseLookup> GetParticipantClientsforLookup(int participantId);
        IEnumerable<BaseLookup> GetReceivableTypeClientLookUp();
        string GetStatusByClientId(int clientId);
        ResponseModel Save(ClientDetailModel model);
        ResponseModel UpdateIsEmail(int clientId, bool isNotEmail);
    }

    /// <summary>
    /// Client detail: the Client row, its header information and the client lookups.
    /// </summary>
    public class ClientDetail : IClientDetail
    {
        /// <summary>
        /// Active clients only; callers append further AND conditions and the ORDER BY, so this
        /// text must stay without an ORDER BY of its own.
        /// </summary>
        private const string ClientLookupSql = "SELECT c.ClientName AS text, c.Id::text AS value FROM Client c WHERE c.IsActive";

        public ResultModel GetById(int clientId)
        {
            // ClientSql.Result turns a missing row into Status 0 with the message Not found.
            return ClientSql.Result(DbHelper.Single<ClientDetailModel>("SELECT * FROM Client WHERE Id = @clientId", new { clientId }));
        }

        public ClientInformationModel GetClientInfoById(int clientId)
        {
            // Both totals fall back to 0 through COALESCE: the credit limit sums only active
            // sub-loans, and the open balance sums Amount minus PaidAmount over all of the
            // client's invoices. Example: invoices of 1000 with 400 paid and 500 with 500 paid
            // give an open balance of 600.
            return DbHelper.Single<ClientInformationModel>(
                @"SELECT c.Id AS ClientId, c.ClientNo, c.ClientName, c.Address1, c.City, c.Zip, c.Phone, c.Email, c.Status,
                    COALESCE((SELECT SUM(s.CreditLimit) FROM SubLoan s WHERE s.ClientId = c.Id AND s.IsActive), 0) AS CreditLimit,
                    COALESCE((SELECT SUM(i.Amount - i.PaidAmount) FROM Invoice i WHERE i.ClientId = c.Id), 0) AS OpenBalance
                  FROM Client c WHERE c.Id = @clientId", new { clientId });
        }

        public string GetClientName(int clientId)
        {
            return DbHelper.Scalar<string>("SELECT ClientName FROM Client WHERE Id = @clientId", new { clientId });
        }

        public string GetStatusByClientId(int clientId)
        {
            return DbHelper.Scalar<string>("SELECT Status FROM Client WHERE Id = @clientId", new { clientId });
        }

        public IEnumerable<BaseLookup> GetClientforLookup()
        {
            return DbHelper.Query<BaseLookup>(ClientLookupSql + " ORDER BY c.ClientName");
        }

        public IEnumerable<BaseLookup> GetReceivableTypeClientLookUp()
        {
            // Keeps only active clients that have at least one ClientCustomer row.
            return DbHelper.Query<BaseLookup>(ClientLookupSql + " AND EXISTS (SELECT 1 FROM ClientCustomer cc WHERE cc.ClientId = c.Id) ORDER BY c.ClientName");
        }

        public IEnumerable<BaseLookup> GetParticipantClientsforLookup(int participantId)
        {
            // Keeps active clients with a sub-loan that the participant is linked to through
            // ParticipantSubLoan.
            return DbHelper.Query<BaseLookup>(ClientLookupSql + @" AND EXISTS (SELECT 1 FROM SubLoan s JOIN ParticipantSubLoan ps ON ps.SubLoanId = s.Id
                WHERE s.ClientId = c.Id AND ps.ParticipantId = @participantId) ORDER BY c.ClientName", new { participantId });
        }

        public ResponseModel Save(ClientDetailModel model)
        {
            // A null Status becomes Active on insert and keeps the stored value on update; a null
            // ClientNo also keeps the stored number on update. Only the update sets ModifiedBy and
            // ModifiedDate.
            return ClientSql.Save(model.Id,
                @"INSERT INTO Client (ClientNo, ClientName, Address1, Address2, City, StateId, Zip, CountryId, Phone, Fax, Email, Website, IndustryId, SourceId,
                    BDOId, AccountExecutiveId, UnderWriterId, ClientTypeId, Status, IsNotEmail, CreatedBy)
                  VALUES (@ClientNo, @ClientName, @Address1, @Address2, @City, @StateId, @Zip, @CountryId, @Phone, @Fax, @Email, @Website, @IndustryId, @SourceId,
                    @BDOId, @AccountExecutiveId, @UnderWriterId, @ClientTypeId, COALESCE(@Status, 'Active'), @IsNotEmail, @UserId)",
                @"UPDATE Client SET ClientNo = COALESCE(@ClientNo, ClientNo), ClientName = @ClientName, Address1 = @Address1, Address2 = @Address2, City = @City,
                    StateId = @StateId, Zip = @Zip, CountryId = @CountryId, Phone = @Phone, Fax = @Fax, Email = @Email, Website = @Website, IndustryId = @IndustryId,
                    SourceId = @SourceId, BDOId = @BDOId, AccountExecutiveId = @AccountExecutiveId, UnderWriterId = @UnderWriterId, ClientTypeId = @ClientTypeId,
                    Status = COALESCE(@Status, Status), IsNotEmail = @IsNotEmail, ModifiedBy = @UserId, ModifiedDate = now()",
                model);
        }

        public ResponseModel UpdateIsEmail(int clientId, bool isNotEmail)
        {
            var rows = DbHelper.Execute("UPDATE Client SET IsNotEmail = @isNotEmail WHERE Id = @clientId", new { clientId, isNotEmail });
            // Zero rows means no client has that id.
            return rows > 0 ? ClientSql.Saved(clientId) : ClientSql.Failed("Client not found.");
        }
    }

    /// <summary>
    /// Small helpers shared by the client setup classes.
    /// </summary>
    internal static class ClientSql
    {
        public static IEnumerable<BaseLookup> Lookup(string category)
        {
            // Items of one category sorted by Id, with the id cast to text so it fits BaseLookup's
            // value.
            return DbHelper.Query<BaseLookup>("SELECT Text AS text, Id::text AS value FROM ClientLookupItem WHERE Category = @category ORDER BY Id", new { category });
        }

        public static ResultModel Result(object data)
        {
            // Status 1 with the data when it is found, Status 0 with Not found when data is null.
            return new ResultModel { Status = data == null ? 0 : 1, Message = data == null ? "Not found." : "", Data = data };
        }

        public static ResponseModel Saved(int id)
        {
            return new ResponseModel { Id = id, Status = (int)Status.Success, Message = "Saved successfully." };
        }

        public static ResponseModel Failed(string message)
        {
            return new ResponseModel { Status = (int)Status.Fail, Message = message };
        }

        public static ResponseModel Deleted(int rows)
        {
            // Example: 3 rows gives Success with 3 record(s) deleted; 0 rows gives Fail with
            // Nothing to delete.
            return rows > 0 ? new ResponseModel { Status = (int)Status.Success, Message = rows + " record(s) deleted." } : Failed("Nothing to delete.");
        }

        /// <summary>Inserts when id is 0 (the insert gets RETURNING Id), otherwise runs the update for that Id.</summary>
        public static ResponseModel Save(int id, string insert, string update, object model)
        {
            if (id == 0)
            {
                // The insert text must end where RETURNING Id can be appended, and the new id it
                // returns goes into the Saved response.
                return Saved(DbHelper.Scalar<int>(insert + " RETURNING Id", model));
            }

            // The model must expose Id, plus UserId wherever the SQL uses it; an id with no
            // matching row gives Record not found.
            return DbHelper.Execute(update + " WHERE Id = @Id", model) > 0 ? Saved(id) : Failed("Record not found.");
        }
    }
}
