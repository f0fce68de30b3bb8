/*
 * Manages back-office users in the AppUser table and the password handling it shares with client
 * logins. UserAuthority runs its reads and writes through DbHelper. Passwords derives a salted
 * PBKDF2 hash with SHA-256 and stores it as "salt:key" in Base64. Saving a new user, or resetting
 * a password, hashes the plain password, writes the hash and then mails the plain text through the
 * configured SMTP settings. Changing a password re-derives the old hash from the stored salt
 * first, and only updates the row if that hash is still the one it read.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;
using System.Security.Cryptography;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    /// <summary>
    /// Operations behind the user administration screens; each write returns a ResponseModel with
    /// Status 1 on success and 0 on refusal.
    /// </summary>
    public interface IUserAuthority
    {
        IEnumerable<UserLiteModel> GetUserList();
        IEnumerable<UserLiteModel> GetAdminUsers();
        UserLiteModel GetUserDetail(int id);
        IEnumerable<BaseLookup> GetUsersForLookup();
        bool DoesUserExist(string name);
        ResponseModel Save(UserLiteModel user);
        ResponseModel deleteUserList(DeleteBaseModel model);
        ResponseModel ResetLoginPassword(UserPasswordModel model);
        ResponseModel ChangePassword(ChangePasswordModel model);
    }

    /// <summary>
    /// Back-office users (AppUser): administration, passwords.
    /// </summary>
    public class UserAuthority : IUserAuthority
    {
        /// <summary>
        /// Aliases UserName to Name so the rows map onto UserLiteModel.Name. Callers append their
        /// own where/order clause, which is why it ends with a space.
        /// </summary>
        private const string Select = "select Id, UserName as Name, FirstName, LastName, Email, IsAdmin, IsActive, CreatedDate from AppUser ";

        public IEnumerable<UserLiteModel> GetUserList()
        {
            return DbHelper.Query<UserLiteModel>(Select + "order by UserName");
        }

        public IEnumerable<UserLiteModel> GetAdminUsers()
        {
            return DbHelper.Query<UserLiteModel>(Select + "where IsAdmin and IsActive order by UserName");
        }

        public UserLiteModel GetUserDetail(int id)
        {
            return DbHelper.Single<UserLiteModel>(Select + "where Id = @id", new { id });
        }

        public IEnumerable<BaseLookup> GetUsersForLookup()
        {
            // Builds the lookup label as "First Last (UserName)", with trim dropping the spare
            // space when a part is missing. With FirstName null and LastName "X", the label is "X
            // (u1)". Id is cast to text because the lookup value is a string.
            return DbHelper.Query<BaseLookup>("select trim(coalesce(FirstName, '') || ' ' || coalesce(LastName, '')) || ' (' || UserName || ')' as text, Id::text as value from AppUser where IsActive order by UserName");
        }

        public bool DoesUserExist(string name)
        {
            // Compares lower-cased names, so "Admin" and "admin" count as the same user.
            return DbHelper.Scalar<bool>("select exists (select 1 from AppUser where lower(UserName) = lower(@name))", new { name });
        }

        public ResponseModel Save(UserLiteModel user)
        {
            // Dapper binds @Name and @Id from the user's properties. Excluding the user's own Id
            // lets an edit keep its current name, while any other row with that name, in any
            // letter case, blocks the save.
            if (DbHelper.Scalar<bool>("select exists (select 1 from AppUser where lower(UserName) = lower(@Name) and Id <> @Id)", user))
            {
                return Passwords.Result(0, "User name " + user.Name + " already exists", user.Id);
            }
            // Hash returns null for a null or empty password, so a blank password field leaves
            // @Hash null.
            var param = new { user.Id, user.Name, user.FirstName, user.LastName, user.Email, user.IsAdmin, user.IsActive, user.UserId, Hash = Passwords.Hash(user.Password) };
            if (user.Id > 0)
            {
                // coalesce keeps the stored PasswordHash when @Hash is null, so editing a user
                // without typing a password keeps the old one.
                DbHelper.Execute("update AppUser set UserName = @Name, FirstName = @FirstName, LastName = @LastName, Email = @Email, IsAdmin = @IsAdmin, IsActive = @IsActive, PasswordHash = coalesce(@Hash, PasswordHash), ModifiedBy = @UserId, ModifiedDate = now() where Id = @Id", param);
                return Passwords.Result(1, "User updated", user.Id);
            }
            // "returning Id" makes the insert yield the new key in the same statement.
            var id = DbHelper.Scalar<int>("insert into AppUser (UserName, FirstName, LastName, Email, IsAdmin, IsActive, PasswordHash, ModifiedBy) values (@Name, @FirstName, @LastName, @Email, @IsAdmin, @IsActive, @Hash, @UserId) returning Id", param);
            // Only the insert path mails credentials. Mail returns without sending when the email
            // is blank or the password is empty.
            Passwords.Mail(user.Email, user.Name, user.Password);
            return Passwords.Result(1, "User created", id);
        }

        public ResponseModel deleteUserList(DeleteBaseModel model)
        {
            // Both deletes run inside the lambda on the same connection and transaction. The
            // ScreenAccess rows for the users go first, before the users they reference.
            var count = DbHelper.Transaction((c, t) =>
            {
                // any(@Ids) matches the Ids collection as a PostgreSQL array, so one statement
                // covers the whole selection.
                c.Execute("delete from ScreenAccess where UserId = any(@Ids)", model, t);
                return c.Execute("delete from AppUser where Id = any(@Ids)", model, t);
            });
            // Counts only AppUser rows. Ids {3, 4} where 4 no longer exists gives Status 1 and "1
            // user(s) deleted"; if no ids match, Status is 0.
            return Passwords.Result(count > 0 ? 1 : 0, count + " user(s) deleted");
        }

        public ResponseModel ResetLoginPassword(UserPasswordModel model)
        {
            // A blank or whitespace password is replaced by
            // PasswordGenerator.GetRandomPassword(8). Reset then mails whichever password is used.
            var password = string.IsNullOrWhiteSpace(model.Password) ? PasswordGenerator.GetRandomPassword(8) : model.Password;
            return Passwords.Reset("AppUser", "UserName", model.Id, password, model.UserId);
        }

        public ResponseModel ChangePassword(ChangePasswordModel model)
        {
            // model.UserId is both the row whose password changes and the value recorded in
            // ModifiedBy.
            return Passwords.Change("AppUser", model, model.UserId);
        }
    }

    /// <summary>
    /// Password hashing, change, reset and mailing shared by back-office users and client logins.
    /// </summary>
    internal static class Passwords
    {
        /// <summary>
        /// Hash and Verify must use the same count. Changing it makes every stored hash fail to
        /// verify.
        /// </summary>
        private const int Iterations = 10000;

        internal static string Hash(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return null;
            }
            // Asks for a random 16-byte salt, read back from kdf.Salt. Stored form: 16 salt bytes
            // become 24 Base64 characters, 32 key bytes become 44, giving a 69-character value
            // with the colon.
            using (var kdf = new Rfc2898DeriveBytes(password, 16, Iterations, HashAlgorithmName.SHA256))
            {
                return System.Convert.ToBase64String(kdf.Salt) + ":" + System.Convert.ToBase64String(kdf.GetBytes(32));
            }
        }

        internal static bool Verify(string password, string stored)
        {
            // A null stored hash becomes "", which splits into one part and fails the length check
            // below.
            var parts = (stored ?? "").Split(':');
            if (string.IsNullOrEmpty(password) || parts.Length != 2)
            {
                return false;
            }
            // Re-derives with the stored salt and the same iterations and algorithm. A salt part
            // that is not valid Base64 makes FromBase64String throw.
            using (var kdf = new Rfc2898DeriveBytes(password, System.Convert.FromBase64String(parts[0]), Iterations, HashAlgorithmName.SHA256))
            {
                return System.Convert.ToBase64String(kdf.GetBytes(32)) == parts[1];
            }
        }

        internal static ResponseModel Result(int status, string message, int id = 0)
        {
            return new ResponseModel { Id = id, Status = status, Message = message };
        }

        /// <summary>
        /// table is concatenated into the SQL, so callers pass a fixed table name. That table must
        /// have Id, PasswordHash and ModifiedBy columns.
        /// </summary>
        internal static ResponseModel Change(string table, ChangePasswordModel model, int? modifiedBy)
        {
            // An empty new password is refused along with a mismatch, so Hash below never returns
            // null here.
            if (string.IsNullOrEmpty(model.NewPassword) || model.NewPassword != model.ConfirmPassword)
            {
                return Result(0, "New password and confirmation do not match", model.UserId);
            }
            var old = DbHelper.Scalar<string>("select PasswordHash from " + table + " where Id = @UserId", new { model.UserId });
            // Updates only if the old password verifies. "PasswordHash = @Old" also makes the
            // update hit zero rows if the hash changed after it was read.
            var count = Verify(model.OldPassword, old) ? DbHelper.Execute("update " + table + " set PasswordHash = @New, ModifiedBy = @By where Id = @UserId and PasswordHash = @Old",
                new { New = Hash(model.NewPassword), Old = old, By = modifiedBy, model.UserId }) : 0;
            // Any count other than 1 is reported as a wrong old password, including a missing row
            // or a hash that changed in between.
            return count == 1 ? Result(1, "Password changed", model.UserId) : Result(0, "Old password is incorrect", model.UserId);
        }

        internal static ResponseModel Reset(string table, string nameColumn, int id, string password, int modifiedBy)
        {
            // "update ... returning" sets the hash and reads back the Email and login name in one
            // statement. nameColumn lets each login table supply its own name column.
            var login = DbHelper.Single<UserLiteModel>("update " + table + " set PasswordHash = @Hash, ModifiedBy = @By where Id = @id returning Email, " + nameColumn + " as Name",
                new { Hash = Hash(password), By = modifiedBy, id });
            // No row with that Id means Single returns null, and nothing is mailed.
            if (login == null)
            {
                return Result(0, "Login not found", id);
            }
            Mail(login.Email, login.Name, password);
            return Result(1, "Password reset and sent to " + login.Email, id);
        }

        /// <summary>
        /// Sends the login name and plain password to the address. A blank email or empty password
        /// skips sending without error.
        /// </summary>
        internal static void Mail(string email, string name, string password)
        {
            if (string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty(password))
            {
                return;
            }
            // Delivery method, pickup directory and sender all come from the application's
            // system.net mailSettings smtp section.
            var settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            using (var smtp = new SmtpClient { DeliveryMethod = settings.DeliveryMethod, PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation })
            using (var message = new MailMessage { From = new MailAddress(settings.From) })
            {
                message.To.Add(email);
                message.Subject = "JALRINEX login";
                // CRLF puts the login and the password on separate lines of the body.
                message.Body = "Login: " + name + "\r\nPassword: " + password;
                smtp.Send(message);
            }
        }
    }
}
