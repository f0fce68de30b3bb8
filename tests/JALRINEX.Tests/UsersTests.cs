/*
 * Exercises the user, client-login, screen-access and audit-trail HTTP endpoints end to end,
 * checking both API responses and database rows through the shared Api helper. Helpers create
 * uniquely named rows, either directly with SQL or through the SaveUser endpoint, so tests do not
 * collide with each other or with existing data. Each test then drives a sequence of calls where
 * later assertions depend on earlier ones, such as saving, updating, changing or resetting a
 * password and deleting. A Status of 1 is treated as success and 0 as rejection throughout.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using Xunit;

namespace JALRINEX.Tests
{
    public class UsersTests
    {
        private static string Unique(string prefix)
        {
            // The "N" format gives 32 lowercase hex digits; keeping 10 of them makes names short
            // yet unlikely to repeat, and keeps them lowercase, which the lower(UserName) check in
            // Users1_SaveRejectsTakenName relies on.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static int SeedUser(string name)
        {
            return Api.Scalar<int>("insert into AppUser (UserName, FirstName, LastName, Email) values (@name, 'Ann', 'Lee', @name || '@test.local') returning Id", new { name });
        }

        /// <summary>
        /// Builds a stored hash as base64 salt, a colon, then base64 of 32 PBKDF2-SHA256 bytes at
        /// 10000 iterations, so directly inserted client logins can be verified by the password
        /// endpoints.
        /// </summary>
        private static string Hash(string password)
        {
            var salt = new byte[16];
            using (var kdf = new Rfc2898DeriveBytes(password, salt, 10000, HashAlgorithmName.SHA256))
            {
                return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(kdf.GetBytes(32));
            }
        }

        private static string StoredHash(string table, int id)
        {
            return Api.Scalar<string>("select PasswordHash from " + table + " where Id = @id", new { id });
        }

        /// <summary>
        /// Id 0 creates a user and a non-zero Id updates one; the Status assertion runs before the
        /// Id is read, so a rejected save fails here rather than returning a bogus Id.
        /// </summary>
        private static int SaveUser(string name, int id, string firstName, int actor, string password = null)
        {
            var result = Api.Post("api/UserApi/SaveUser", new { Id = id, Name = name, FirstName = firstName, LastName = "Lee", Email = name + "@test.local", IsAdmin = true, IsActive = true, Password = password, UserId = actor });
            Assert.Equal(1, (int)result["Status"]);
            return (int)result["Id"];
        }

        [Fact]
        public void Users1_UserAdministration()
        {
            var name = Unique("u");
            var id = SaveUser(name, 0, "Ann", 0);
            var hash = StoredHash("AppUser", id);
            Assert.NotNull(hash);
            // Creating a user is expected to drop a mail file addressed to the new email.
            Assert.Contains(Directory.GetFiles("/tmp/jalrinex-mail"), f => File.ReadAllText(f).Contains(name + "@test.local"));
            Assert.Contains(Api.Get("api/UserApi/GetUserList"), u => (string)u["Name"] == name);
            Assert.Contains(Api.Get("api/UserApi/GetAdminUsers"), u => (int)u["Id"] == id);
            Assert.Equal(name, (string)Api.Get("api/UserGetApi/" + id)["Name"]);
            Assert.Contains(Api.Get("api/UserLookup"), u => (string)u["value"] == id.ToString());

            // The update passes no password, and the next assertion requires the stored hash to
            // stay unchanged.
            SaveUser(name, id, "Bob", 0);
            Assert.Equal("Bob", Api.Scalar<string>("select FirstName from AppUser where Id = @id", new { id }));
            Assert.Equal(hash, StoredHash("AppUser", id));

            Assert.Equal(1, (int)Api.Post("api/UserApi/ResetLoginPassword", new { Id = id, UserId = 1 })["Status"]);
            Assert.NotEqual(hash, StoredHash("AppUser", id));

            Assert.Equal(1, (int)Api.Put("api/UserApi/deleteUserList", new { Ids = new[] { id }, UserId = 1 })["Status"]);
            Assert.Equal(0, Api.Scalar<int>("select count(*) from AppUser where Id = @id", new { id }));
        }

        [Fact]
        public void Users1_SaveRejectsTakenName()
        {
            var name = Unique("u");
            SeedUser(name);
            // The upper-cased name must still clash, so name uniqueness is case-insensitive and
            // the count stays at one row.
            var result = Api.Post("api/UserApi/SaveUser", new { Id = 0, Name = name.ToUpper(), IsActive = true });
            Assert.Equal(0, (int)result["Status"]);
            Assert.Equal(1, Api.Scalar<int>("select count(*) from AppUser where lower(UserName) = @name", new { name }));
        }

        [Fact]
        public void Users2_ChangePassword()
        {
            var id = SaveUser(Unique("u"), 0, "Ann", 0, "Old#Pass1");
            // Two users saved with the same password must get different stored hashes.
            Assert.NotEqual(StoredHash("AppUser", id), StoredHash("AppUser", SaveUser(Unique("u"), 0, "Ann", 0, "Old#Pass1")));
            var change = new { UserId = id, OldPassword = "Old#Pass1", NewPassword = "New#Pass2", ConfirmPassword = "New#Pass2" };
            Assert.Equal(1, (int)Api.Post("api/ChangePasswordApi", change)["Status"]);
            // Replaying the same request fails because the old password no longer matches; the
            // next call restores the original.
            Assert.Equal(0, (int)Api.Post("api/ChangePasswordApi", change)["Status"]);
            Assert.Equal(1, (int)Api.Post("api/ChangePasswordApi", new { UserId = id, OldPassword = "New#Pass2", NewPassword = "Old#Pass1", ConfirmPassword = "Old#Pass1" })["Status"]);
        }

        [Fact]
        public void Users3_ScreenAccessAndMenus()
        {
            var id = SeedUser(Unique("u"));
            Assert.Equal(1, (int)Api.Post("api/ScreenAccessApi", new { UserId = id, ScreenIds = new[] { 14, 15 } })["Status"]);
            var access = Api.Get("api/ScreenAccessApi?userId=" + id);
            // Posting screens 14 and 15 must yield four child entries and a single menu with two
            // children.
            Assert.Equal(new[] { 14, 15 }, access["ScreenIds"].Select(s => (int)s));
            Assert.Equal(4, access["Childs"].Count());
            var menu = Api.Get("api/MenuListApi?userId=" + id).Single();
            Assert.Equal("CIT", (string)menu["Text"]);
            Assert.Equal(2, menu["Childs"].Count());
            Assert.Equal("/cit/credit-line-changes", (string)Api.Get("api/ScreenAccessFirstApi?headerName=CIT&userId=" + id));

            // Posting only 15 leaves just 15 in ScreenAccess, so the endpoint replaces the user's
            // set rather than adding to it.
            Api.Post("api/ScreenAccessApi", new { UserId = id, ScreenIds = new[] { 15 } });
            Assert.Equal("15", Api.Scalar<string>("select string_agg(ScreenId::text, ',') from ScreenAccess where UserId = @id", new { id }));
        }

        [Fact]
        public void Users4_ClientOnlineUsers()
        {
            var clientId = Api.Scalar<int>("insert into Client (ClientName) values (@name) returning Id", new { name = Unique("c") });
            // Both logins share a password hashed by Hash so the change-password endpoint can
            // verify "Old#Pass1".
            var ids = Enumerable.Range(0, 2).Select(i => Api.Scalar<int>("insert into ClientLogin (ClientId, LoginName, Email, PasswordHash) values (@clientId, @login, 'x@test.local', @hash) returning Id",
                new { clientId, login = Unique("l"), hash = Hash("Old#Pass1") })).ToArray();
            Assert.Equal(2, Api.Get("api/OnlineUserApi/GetOnlineUser?clientId=" + clientId)["Data"].Count());

            var change = new { UserId = ids[0], OldPassword = "Old#Pass1", NewPassword = "New#Pass2", ConfirmPassword = "New#Pass2" };
            Assert.Equal(1, (int)Api.Post("api/OnlineUserApi/ClientChangePassword", change)["Status"]);
            Assert.Equal(0, (int)Api.Post("api/OnlineUserApi/ClientChangePassword", change)["Status"]);
            var changed = StoredHash("ClientLogin", ids[0]);

            Assert.Equal(1, (int)Api.Post("api/OnlineUserApi/ResetLoginPassword", new { Id = ids[0], UserId = 1 })["Status"]);
            Assert.NotEqual(changed, StoredHash("ClientLogin", ids[0]));

            // This endpoint takes a bare array of ids, unlike deleteUserList, and afterwards only
            // the first login remains.
            Assert.Equal(1, (int)Api.Put("api/OnlineUserApi/DeleteClientLogin", new[] { ids[1] })["Status"]);
            Assert.Equal(ids[0], (int)Api.Get("api/OnlineUserApi/GetOnlineUser?clientId=" + clientId)["Data"].Single()["Id"]);
        }

        [Fact]
        public void Users5_AuditTrail()
        {
            var actorName = Unique("a");
            var actor = SeedUser(actorName);
            var name = Unique("u");
            // The inner call creates the user as Ann and the outer updates it to Bob, both by
            // actor, producing exactly one firstname update for that actor.
            SaveUser(name, SaveUser(name, 0, "Ann", actor), "Bob", actor);
            var headerId = (int)Api.Get("api/AuditTrailListApi/getAuditHeaderLookUp?screenid=2").Single(h => (string)h["text"] == "User")["value"];
            Assert.Contains(Api.Get("api/AuditTrailListApi/getAuditDetailLookUp?auditheaderId=" + headerId), d => (string)d["value"] == "firstname");
            Assert.Contains(Api.Get("api/AuditTrailListApi/GetLookUpsforAudiTrail")["Data"]["Screens"], s => (string)s["text"] == "Users");

            // Paging and ordering fields, newest first, sit beside filters on screen, header,
            // field and modifying user; the same object is reused for the export.
            var search = new
            {
                Draw = 1, Start = 0, Length = 10, reportType = "PDF",
                Columns = new[] { new { Data = "createdDate" } }, Order = new[] { new { Column = 0, Dir = "desc" } }, Search = new { Value = "" },
                ScreenId = 2, AuditHeaderId = headerId, FieldName = "firstname", ModifiedBy = actor
            };
            var list = Api.Post("api/AuditTrailListApi/GetAuditTrailList", search);
            Assert.Equal(1, (int)list["recordsTotal"]);
            var row = list["data"].Single();
            // Values are read in key order, so the row must show an Update from Ann to Bob by the
            // actor.
            Assert.Equal(new[] { "Update", "Ann", "Bob", actorName }, new[] { "Action", "OldValue", "NewValue", "UserName" }.Select(k => (string)row[k]));

            // Send returns the raw response, so success and body text are checked directly.
            var export = Api.Send(HttpMethod.Post, "api/AuditTrailExportListApi", search);
            Assert.True(export.IsSuccessStatusCode);
            Assert.Contains(actorName, export.Content.ReadAsStringAsync().Result);
        }
    }
}
