/*
 * Maintains the setup fields of the Client row. It converts between client number and id, reads
 * the setup, lists verification options, and saves with a duplicate number check. New clients are
 * inserted with Status 'Pending' and CreatedBy set from UserId. Updates never change Status.
 * UpdateMasterClientSetup changes only the ineligible set-aside fields.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IMasterClientSetup
    {
        int GetClientIdforNo(string clientNo);
        string GetClientNoforId(int clientId);
        ResultModel GetMasterClientSetupByClientId(int clientId);
        IEnumerable<BaseLookup> GetVerificationList();
        ResponseModel Save(MasterClientSetupModel model);
        void UpdateMasterClientSetup(MasterClientSetupModel model);
    }

    /// <summary>
    /// Master client setup: creates the client (pending approval) with its number, type, verification and ineligible set-aside.
    /// </summary>
    public class MasterClientSetup : IMasterClientSetup
    {
        public int GetClientIdforNo(string clientNo)
        {
            // A number with no client gives null from the query, which is mapped to 0, so 0 means
            // not found.
            return DbHelper.Scalar<int?>("SELECT Id FROM Client WHERE ClientNo = @clientNo", new { clientNo }) ?? 0;
        }

        public string GetClientNoforId(int clientId)
        {
            return DbHelper.Scalar<string>("SELECT ClientNo FROM Client WHERE Id = @clientId", new { clientId });
        }

        public ResultModel GetMasterClientSetupByClientId(int clientId)
        {
            return ClientSql.Result(DbHelper.Single<MasterClientSetupModel>(
                "SELECT Id, ClientNo, ClientName, ClientTypeId, VerificationId, IneligibleSetAside, IneligibleSetAsideReason, Status FROM Client WHERE Id = @clientId",
                new { clientId }));
        }

        public IEnumerable<BaseLookup> GetVerificationList()
        {
            return ClientSql.Lookup("Verification");
        }

        public ResponseModel Save(MasterClientSetupModel model)
        {
            // The check leaves out the record's own Id, so re-saving a client under its current
            // number passes. For example, client 7 saving ClientNo "A1" fails only if some row
            // other than 7 holds "A1".
            if (DbHelper.Scalar<long>("SELECT COUNT(*) FROM Client WHERE ClientNo = @ClientNo AND Id <> @Id", model) > 0)
            {
                return ClientSql.Failed("Client No " + model.ClientNo + " already exists.");
            }

            // The insert fixes Status to 'Pending' and records the creator. The update rewrites
            // number, name, type, verification and set-aside and stamps ModifiedBy and
            // ModifiedDate, but leaves Status as it was.
            return ClientSql.Save(model.Id,
                @"INSERT INTO Client (ClientNo, ClientName, ClientTypeId, VerificationId, IneligibleSetAside, IneligibleSetAsideReason, Status, CreatedBy)
                  VALUES (@ClientNo, @ClientName, @ClientTypeId, @VerificationId, @IneligibleSetAside, @IneligibleSetAsideReason, 'Pending', @UserId)",
                @"UPDATE Client SET ClientNo = @ClientNo, ClientName = @ClientName, ClientTypeId = @ClientTypeId, VerificationId = @VerificationId,
                    IneligibleSetAside = @IneligibleSetAside, IneligibleSetAsideReason = @IneligibleSetAsideReason, ModifiedBy = @UserId, ModifiedDate = now()",
                model);
        }

        public void UpdateMasterClientSetup(MasterClientSetupModel model)
        {
            // Only the set-aside amount and reason and the audit columns change; number, name,
            // type and status stay as they are. Nothing is returned, and an Id matching no row
            // changes nothing.
            DbHelper.Execute(@"UPDATE Client SET IneligibleSetAside = @IneligibleSetAside, IneligibleSetAsideReason = @IneligibleSetAsideReason,
                ModifiedBy = @UserId, ModifiedDate = now() WHERE Id = @Id", model);
        }
    }
}
