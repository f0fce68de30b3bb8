/*
 * Keeps a client's contacts and three per-contact flags in ClientContact, and mirrors the
 * online-access flag into ClientLogin rows matched by client id and email. Turning online access
 * on creates missing logins with random passwords and turning it off deactivates them; deleting a
 * contact with online access deactivates its login first. The three flag setters share one private
 * update that takes the column name.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientContact
    {
        ResponseModel DeleteClientContact(int[] contactIds);
        ClientContactSetupModel GetClientContactList(int clientId);
        ResponseModel Save(ClientContactModel model);
        ResponseModel SelectorDeselectCreditEmail(IEnumerable<ContactEmailSetupModel> emailModel);
        ResponseModel SelectorDeselectEmail(IEnumerable<ContactEmailSetupModel> emailModel);
        ResponseModel SelectorDeselectOnlineAccess(IEnumerable<ContactEmailSetupModel> emailModel);
    }

    /// <summary>
    /// Client contacts and which of them get mails, credit mails and online access.
    /// </summary>
    public class ClientContact : IClientContact
    {
        public ResponseModel DeleteClientContact(int[] contactIds)
        {
            // Runs before the delete because it finds the logins through the contact rows; once
            // those rows are gone, the client id and email needed to match are gone too. Logins
            // are deactivated here, not removed.
            DbHelper.Execute(@"UPDATE ClientLogin l SET IsActive = false FROM ClientContact c
                WHERE c.Id = ANY(@contactIds) AND c.IsOnlineAccess AND l.ClientId = c.ClientId AND l.Email = c.Email", new { contactIds });
            return ClientSql.Deleted(DbHelper.Execute("DELETE FROM ClientContact WHERE Id = ANY(@contactIds)", new { contactIds }));
        }

        public ClientContactSetupModel GetClientContactList(int clientId)
        {
            // When no Client row exists, a model carrying only the requested id is returned, still
            // filled with whatever contacts have that client id.
            var setup = DbHelper.Single<ClientContactSetupModel>("SELECT Id AS ClientId, ClientName, IsNotEmail FROM Client WHERE Id = @clientId", new { clientId })
                ?? new ClientContactSetupModel { ClientId = clientId };
            setup.ClientContacts = DbHelper.Query<ClientContactModel>("SELECT * FROM ClientContact WHERE ClientId = @clientId ORDER BY LastName, FirstName", new { clientId });
            return setup;
        }

        public ResponseModel Save(ClientContactModel model)
        {
            // Changing IsOnlineAccess through this save only writes the flag; it creates and
            // deactivates no ClientLogin row.
            return ClientSql.Save(model.Id,
                @"INSERT INTO ClientContact (ClientId, FirstName, LastName, Title, Phone, Fax, Email, IsEmail, IsCreditEmail, IsOnlineAccess, CreatedBy)
                  VALUES (@ClientId, @FirstName, @LastName, @Title, @Phone, @Fax, @Email, @IsEmail, @IsCreditEmail, @IsOnlineAccess, @UserId)",
                @"UPDATE ClientContact SET FirstName = @FirstName, LastName = @LastName, Title = @Title, Phone = @Phone, Fax = @Fax, Email = @Email,
                    IsEmail = @IsEmail, IsCreditEmail = @IsCreditEmail, IsOnlineAccess = @IsOnlineAccess",
                model);
        }

        public ResponseModel SelectorDeselectCreditEmail(IEnumerable<ContactEmailSetupModel> emailModel)
        {
            return Select("IsCreditEmail", emailModel);
        }

        public ResponseModel SelectorDeselectEmail(IEnumerable<ContactEmailSetupModel> emailModel)
        {
            return Select("IsEmail", emailModel);
        }

        public ResponseModel SelectorDeselectOnlineAccess(IEnumerable<ContactEmailSetupModel> emailModel)
        {
            // The flag update comes first because the login insert and the IsActive sync below
            // both read IsOnlineAccess from ClientContact; the returned result reflects only this
            // update.
            var result = Select("IsOnlineAccess", emailModel);
            var ids = (emailModel ?? Enumerable.Empty<ContactEmailSetupModel>()).Select(m => m.Id).ToArray();
            // Creates a login, using the email as both login name and email, only for contacts
            // that now have access, a non-empty email and no login yet for that client and email,
            // and returns the new ids.
            var logins = DbHelper.Query<int>(@"INSERT INTO ClientLogin (ClientId, LoginName, Email)
                SELECT c.ClientId, c.Email, c.Email FROM ClientContact c WHERE c.Id = ANY(@ids) AND c.IsOnlineAccess AND COALESCE(c.Email, '') <> ''
                  AND NOT EXISTS (SELECT 1 FROM ClientLogin l WHERE l.ClientId = c.ClientId AND l.Email = c.Email) RETURNING Id", new { ids });
            foreach (var login in logins)
            {
                Passwords.Reset("ClientLogin", "LoginName", login, PasswordGenerator.GetRandomPassword(8), 0);
            }
            // Sets each matching login's IsActive to the contact flag, so deselecting deactivates
            // an existing login and reselecting reactivates it.
            DbHelper.Execute(@"UPDATE ClientLogin l SET IsActive = c.IsOnlineAccess FROM ClientContact c
                WHERE c.Id = ANY(@ids) AND l.ClientId = c.ClientId AND l.Email = c.Email", new { ids });
            return result;
        }

        private static ResponseModel Select(string column, IEnumerable<ContactEmailSetupModel> emailModel)
        {
            // The column name is spliced into the SQL and comes only from the three callers; the
            // list itself is the parameter set, each model supplying @Id and @IsSelected.
            var rows = DbHelper.Execute("UPDATE ClientContact SET " + column + " = @IsSelected WHERE Id = @Id", (emailModel ?? Enumerable.Empty<ContactEmailSetupModel>()).ToList());
            return rows > 0 ? ClientSql.Saved(0) : ClientSql.Failed("No contact updated.");
        }
    }
}
