/*
 * Stores bank accounts in the BankRelationship table, each keyed by a type id and a type value,
 * with an approval state on every row. Save inserts or updates through ClientSql.Save, and every
 * update clears the approval, so Approve has to run again after an edit. GetBankRelationshipList
 * reads the rows back with a Pending or Approved label and the approver's user name.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IBankRelationship
    {
        ResponseModel Approve(List<int> ids, int createdBy);
        ResponseModel Delete(int[] ids);
        BankRelationshipModel GetBankRelationship(int id);
        IEnumerable<BankRelationShipLiteModel> GetBankRelationshipList(int bankRelationshipTypeValue, int bankRelationshipTypeId);
        ResponseModel Save(BankRelationshipModel model);
    }

    /// <summary>
    /// Bank accounts of a client, customer or participant (type id and the entity's id as type value); a saved account waits for approval.
    /// </summary>
    public class BankRelationship : IBankRelationship
    {
        public ResponseModel Approve(List<int> ids, int createdBy)
        {
            // Only rows that are still unapproved are touched, so approving an id again keeps its
            // first approver and date. A null list becomes an empty array, which matches no row.
            // Example: ids {3, 4} where 4 is already approved updates one row.
            var rows = DbHelper.Execute("UPDATE BankRelationship SET IsApproved = true, ApprovedBy = @createdBy, ApprovedDate = now() WHERE Id = ANY(@ids) AND NOT IsApproved",
                new { ids = (ids ?? new List<int>()).ToArray(), createdBy });
            // The message counts rows actually changed, not ids sent; zero rows gives the failure
            // response.
            return rows > 0 ? new ResponseModel { Status = (int)Status.Success, Message = rows + " bank relationship(s) approved." } : ClientSql.Failed("Nothing to approve.");
        }

        public ResponseModel Delete(int[] ids)
        {
            return ClientSql.Deleted(DbHelper.Execute("DELETE FROM BankRelationship WHERE Id = ANY(@ids)", new { ids }));
        }

        public BankRelationshipModel GetBankRelationship(int id)
        {
            return DbHelper.Single<BankRelationshipModel>("SELECT * FROM BankRelationship WHERE Id = @id", new { id });
        }

        public IEnumerable<BankRelationShipLiteModel> GetBankRelationshipList(int bankRelationshipTypeValue, int bankRelationshipTypeId)
        {
            // The left join keeps rows with no approver, whose ApprovedByName comes back null; the
            // Status text is derived from IsApproved alone.
            return DbHelper.Query<BankRelationShipLiteModel>(
                @"SELECT b.Id, b.BankName, b.AccountName, b.AccountNo, b.RoutingNo, b.AccountType, b.IsApproved,
                    CASE WHEN b.IsApproved THEN 'Approved' ELSE 'Pending' END AS Status, u.UserName AS ApprovedByName, b.ApprovedDate
                  FROM BankRelationship b LEFT JOIN AppUser u ON u.Id = b.ApprovedBy
                  WHERE b.BankRelationshipTypeId = @bankRelationshipTypeId AND b.BankRelationshipTypeValue = @bankRelationshipTypeValue ORDER BY b.BankName",
                new { bankRelationshipTypeValue, bankRelationshipTypeId });
        }

        public ResponseModel Save(BankRelationshipModel model)
        {
            // ClientSql.Save inserts when model.Id is 0 and appends WHERE Id = @Id to the update,
            // so the update text must carry no WHERE of its own. The update never changes the type
            // id or type value, and it resets IsApproved, ApprovedBy and ApprovedDate, which sends
            // an edited account back to Pending.
            return ClientSql.Save(model.Id,
                @"INSERT INTO BankRelationship (BankRelationshipTypeId, BankRelationshipTypeValue, BankName, AccountName, AccountNo, RoutingNo, AccountType,
                    ContactName, Phone, Address1, City, StateId, Zip, CreatedBy)
                  VALUES (@BankRelationshipTypeId, @BankRelationshipTypeValue, @BankName, @AccountName, @AccountNo, @RoutingNo, @AccountType,
                    @ContactName, @Phone, @Address1, @City, @StateId, @Zip, @UserId)",
                @"UPDATE BankRelationship SET BankName = @BankName, AccountName = @AccountName, AccountNo = @AccountNo, RoutingNo = @RoutingNo,
                    AccountType = @AccountType, ContactName = @ContactName, Phone = @Phone, Address1 = @Address1, City = @City, StateId = @StateId, Zip = @Zip,
                    IsApproved = false, ApprovedBy = NULL, ApprovedDate = NULL",
                model);
        }
    }
}
