/*
 * Lists and deletes a client's ClientLogin rows, and hands password changes and resets to the
 * shared Passwords helper.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientLogin
    {
        ResultModel GetOnlineUser(int clientId);
        ResponseModel DeleteClientLogin(int[] ids);
        ResponseModel ClientChangePassword(ChangePasswordModel model);
        ResponseModel ResetLoginPassword(ClientLoginModel model);
    }

    /// <summary>
    /// Online logins of a client's staff.
    /// </summary>
    public class ClientLogin : IClientLogin
    {
        public ResultModel GetOnlineUser(int clientId)
        {
            var logins = DbHelper.Query<ClientLoginModel>("select Id, ClientId, LoginName, Email, IsActive, LastLoginDate from ClientLogin where ClientId = @clientId order by LoginName", new { clientId });
            // The message counts the logins returned, for example 3 online user(s).
            return new ResultModel { Status = (int)Status.Success, Message = logins.Count + " online user(s)", Data = logins };
        }

        public ResponseModel DeleteClientLogin(int[] ids)
        {
            // A null id array becomes empty, which matches nothing and reports zero deleted.
            var count = DbHelper.Execute("delete from ClientLogin where Id = any(@ids)", new { ids = ids ?? new int[0] });
            // Status is 1 when any row was deleted and 0 otherwise, with the count in the message
            // either way.
            return Passwords.Result(count > 0 ? 1 : 0, count + " online user(s) deleted");
        }

        public ResponseModel ClientChangePassword(ChangePasswordModel model)
        {
            return Passwords.Change("ClientLogin", model, null);
        }

        public ResponseModel ResetLoginPassword(ClientLoginModel model)
        {
            // The login's new password is a random 8-character string from PasswordGenerator.
            return Passwords.Reset("ClientLogin", "LoginName", model.Id, PasswordGenerator.GetRandomPassword(8), model.UserId);
        }
    }
}
