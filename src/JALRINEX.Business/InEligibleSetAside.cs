/*
 * Maintains amounts of a client's receivables set aside as ineligible, optionally against one
 * customer, with effective and expiry dates. Save inserts or updates by Id, the list reads a
 * client's set-asides with customer names, and Delete removes one by id. Writes report their
 * outcome through a ResponseModel.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IInEligibleSetAside
    {
        ResponseModel Save(InEligibleSetAsideModel model);
        IEnumerable<InEligibleSetAsideModel> GetInEligibleSetAsideList(int clientId);
        ResponseModel Delete(int id);
    }

    /// <summary>
    /// Amounts of a client's receivables set aside as ineligible.
    /// </summary>
    public class InEligibleSetAside : IInEligibleSetAside
    {
        public ResponseModel Save(InEligibleSetAsideModel model)
        {
            // Id 0 inserts and any other Id updates; both return the row id. Updating an id that
            // does not exist returns no row, so the scalar is null and the response below fails.
            // The user is stored as creator on insert and as modifier on update.
            var id = DbHelper.Scalar<int?>(model.Id == 0
                ? @"INSERT INTO InEligibleSetAside (ClientId, CustomerId, Description, Amount, EffectiveDate, ExpiryDate, CreatedBy)
                    VALUES (@ClientId, @CustomerId, @Description, @Amount, @EffectiveDate, @ExpiryDate, @UserId) RETURNING Id"
                : @"UPDATE InEligibleSetAside SET ClientId = @ClientId, CustomerId = @CustomerId, Description = @Description, Amount = @Amount,
                    EffectiveDate = @EffectiveDate, ExpiryDate = @ExpiryDate, ModifiedBy = @UserId, ModifiedDate = now() WHERE Id = @Id RETURNING Id", model);
            return id.HasValue
                ? new ResponseModel { Id = id.Value, Status = (int)Status.Success, Message = "Saved successfully" }
                : new ResponseModel { Id = model.Id, Status = (int)Status.Fail, Message = "Record not found" };
        }

        public IEnumerable<InEligibleSetAsideModel> GetInEligibleSetAsideList(int clientId)
        {
            // The LEFT JOIN keeps set-asides with no customer, giving them a null name. UserId
            // shows the last modifier, else the creator, else 0.
            return DbHelper.Query<InEligibleSetAsideModel>(@"SELECT s.Id, s.ClientId, s.CustomerId, cu.CustomerName, s.Description, s.Amount,
                    s.EffectiveDate, s.ExpiryDate, COALESCE(s.ModifiedBy, s.CreatedBy, 0) AS UserId
                FROM InEligibleSetAside s LEFT JOIN Customer cu ON cu.Id = s.CustomerId
                WHERE s.ClientId = @ClientId ORDER BY s.Id", new { ClientId = clientId });
        }

        public ResponseModel Delete(int id)
        {
            var count = DbHelper.Execute("DELETE FROM InEligibleSetAside WHERE Id = @Id", new { Id = id });
            // Status is 1 when a row was deleted and 0 when the id matched nothing.
            return new ResponseModel { Id = id, Status = count > 0 ? 1 : 0, Message = count > 0 ? "Deleted successfully" : "Record not found" };
        }
    }
}
