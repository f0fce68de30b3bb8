/*
 * Integration tests for the client screens. Covered are detail, master setup, corporate info,
 * contacts, owners, bank relationships, documents, notes and pricing. Each test inserts a fresh
 * client with a unique tag through SQL and drives the screen's API endpoints. It checks the
 * results through the API and, where the API exposes nothing, through direct SQL. Several tests
 * show that a second save for the same client updates the existing record rather than adding one.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JALRINEX.Tests
{
    public class ClientTests
    {
        private static string Tag()
        {
            // The first 10 hex digits of a new GUID, used as the client number and inside names.
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static int NewClient(string tag)
        {
            return Api.Scalar<int>("INSERT INTO Client (ClientNo, ClientName) VALUES (@tag, @name) RETURNING Id", new { tag, name = "Client " + tag });
        }

        private static string Download(string path)
        {
            var response = Api.Send(HttpMethod.Get, path);
            Assert.True(response.IsSuccessStatusCode);
            // Decodes the raw bytes as UTF-8 so file content can be compared as text.
            return Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result);
        }

        private static bool Has(JToken lookup, int id)
        {
            // Lookup values come back as strings, so the id is compared in its string form.
            return lookup.Any(x => (string)x["value"] == id.ToString());
        }

        [Fact]
        public void Client1_ClientDetail()
        {
            var tag = Tag();
            var id = NewClient(tag);
            Assert.Equal(1, (int)Api.Post("api/ClientApi", new { Id = id, ClientName = "Detail " + tag, City = "Austin", Phone = "555" })["Status"]);
            // Single-record reads wrap the record in a Data property.
            Assert.Equal("Austin", (string)Api.Get("api/ClientApi?clientId=" + id)["Data"]["City"]);
            // This PUT identifies the client by ClientId, not Id.
            Api.Put("api/ClientApi", new { ClientId = id, IsNotEmail = true });
            Assert.True(Api.Scalar<bool>("SELECT IsNotEmail FROM Client WHERE Id = @id", new { id }));
            Assert.Equal("Detail " + tag, (string)Api.Get("api/ClientNameApi?clientId=" + id));
            // A client inserted without a Status reads back as "Active".
            Assert.Equal("Active", (string)Api.Get("api/ClientStatusApi?clientId=" + id));

            Api.Sql("INSERT INTO SubLoan (ClientId, CreditLimit) VALUES (@id, 1000)", new { id });
            // Open balance is amount minus paid per invoice: (500 − 200) + (100 − 100) = 300.
            Api.Sql("INSERT INTO Invoice (ClientId, InvoiceNo, Amount, PaidAmount) VALUES (@id, 'A', 500, 200), (@id, 'B', 100, 100)", new { id });
            var info = Api.Get("api/ClientInfoApi?clientId=" + id);
            Assert.Equal(1000m, (decimal)info["CreditLimit"]);
            Assert.Equal(300m, (decimal)info["OpenBalance"]);

            // A second client with no customers or participants, used to check what the lookups
            // exclude.
            var other = NewClient(Tag());
            var customer = Api.Scalar<int>("INSERT INTO Customer (CustomerName) VALUES ('C') RETURNING Id");
            Api.Sql("INSERT INTO ClientCustomer (ClientId, CustomerId) VALUES (@id, @customer)", new { id, customer });
            var participant = Api.Scalar<int>("INSERT INTO Participant (ParticipantName) VALUES ('P') RETURNING Id");
            Api.Sql("INSERT INTO ParticipantSubLoan (ParticipantId, SubLoanId) SELECT @participant, Id FROM SubLoan WHERE ClientId = @id", new { participant, id });

            Assert.True(Has(Api.Get("api/ClientNameLookup/GetClientforLookup"), other));
            var receivable = Api.Get("api/ClientNameLookup/GetReceivableTypeClientLookUp");
            // The receivable-type lookup lists only clients that have a ClientCustomer row.
            Assert.True(Has(receivable, id) && !Has(receivable, other));
            var participantClients = Api.Get("api/ClientNameLookup/GetParticipantClientsforLookup?participantId=" + participant);
            // The participant links only through this client's sub-loan, so exactly one client
            // comes back.
            Assert.Equal(id.ToString(), (string)participantClients.Single()["value"]);
        }

        [Fact]
        public void Client2_MasterClientSetup()
        {
            var no = Tag();
            // The verification id is found by its display text, not assumed.
            var verification = (string)Api.Get("api/VerificationLookup").First(x => (string)x["text"] == "Full Verification")["value"];
            var saved = Api.Post("api/MasterClientSetupApi", new { ClientNo = no, ClientName = "Setup " + no, VerificationId = verification });
            var id = (int)saved["Id"];
            // A client created through master setup starts as "Pending".
            Assert.Equal("Pending", Api.Scalar<string>("SELECT Status FROM Client WHERE Id = @id", new { id }));

            Api.Put("api/MasterClientSetupApi", new { Id = id, IneligibleSetAside = 2500m, IneligibleSetAsideReason = "Disputes" });
            var setup = Api.Get("api/MasterClientSetupApi?clientId=" + id)["Data"];
            Assert.Equal(2500m, (decimal)setup["IneligibleSetAside"]);
            // The PUT carried no VerificationId, yet the saved value remains.
            Assert.Equal(verification, (string)setup["VerificationId"]);
            Assert.Equal(no, (string)Api.Get("api/ClientNoLookup?ClientId=" + id));
            // ClientNo and Id resolve to each other in both directions.
            Assert.Equal(id, (int)Api.Get("api/GetClientIdForClientNoApi?ClientNo=" + no));
        }

        [Fact]
        public void MasterClientSetup_DuplicateClientNo_IsRefused()
        {
            var no = Tag();
            NewClient(no);
            var result = Api.Post("api/MasterClientSetupApi", new { ClientNo = no, ClientName = "Twin" });
            Assert.Equal(0, (int)result["Status"]);
            // The refused save leaves exactly one client with that number.
            Assert.Equal(1L, Api.Scalar<long>("SELECT COUNT(*) FROM Client WHERE ClientNo = @no", new { no }));
        }

        [Fact]
        public void Client3_CorporateInfo()
        {
            var id = NewClient(Tag());
            var first = Api.Post("api/CorporateInfoApi", new { ClientId = id, FederalTaxId = "12-345", TradeStyles = new[] { new { TradeStyleName = "A" }, new { TradeStyleName = "B" } } });
            var info = Api.Get("api/CorporateInfoApi?clientId=" + id)["Data"];
            Assert.Equal("12-345", (string)info["FederalTaxId"]);
            Assert.Equal(2, info["TradeStyles"].Count());

            var second = Api.Post("api/CorporateInfoApi", new { ClientId = id, FederalTaxId = "99-999", TradeStyles = new[] { new { TradeStyleName = "C" } } });
            // A second save for the same client reuses the corporate info row.
            Assert.Equal((int)first["Id"], (int)second["Id"]);
            var styles = Api.Get("api/TradeStyleApi?corporateInfoId=" + second["Id"]);
            // The second save replaces the trade styles: two before, only "C" after.
            Assert.Equal("C", (string)styles.Single()["TradeStyleName"]);
        }

        [Fact]
        public void Client4_ClientContacts()
        {
            var id = NewClient(Tag());
            // PUT creates a contact and returns its new Id.
            var ann = (int)Api.Put("api/ClientContactApi", new { ClientId = id, FirstName = "Ann", LastName = "A", Email = "a@x.test" })["Id"];
            var bob = (int)Api.Put("api/ClientContactApi", new { ClientId = id, FirstName = "Bob", LastName = "B" })["Id"];
            Assert.Equal(2, Api.Get("api/ClientContactApi?clientId=" + id)["ClientContacts"].Count());

            Api.Post("api/ClientContactApi/SelectorDeselectEmail", new[] { new { Id = ann, IsSelected = true } });
            Api.Post("api/ClientContactApi/SelectorDeselectCreditEmail", new[] { new { Id = ann, IsSelected = true }, new { Id = bob, IsSelected = true } });
            Api.Post("api/ClientContactOnlineAccessApi", new[] { new { Id = ann, IsSelected = true }, new { Id = bob, IsSelected = true } });
            var flags = Api.Scalar<string>("SELECT string_agg(IsEmail || '/' || IsCreditEmail || '/' || IsOnlineAccess, ' ' ORDER BY Id) FROM ClientContact WHERE ClientId = @id", new { id });
            // Flags per contact in Id order, as PostgreSQL prints booleans. The first contact has
            // all three flags; the second lacks the plain email flag.
            Assert.Equal("true/true/true false/true/true", flags);
            // Granting online access to the contact with an email address creates a login with a
            // password hash.
            Assert.Equal(1, Api.Scalar<int>("SELECT count(*) FROM ClientLogin WHERE ClientId = @id AND Email = 'a@x.test' AND PasswordHash IS NOT NULL", new { id }));

            Api.Post("api/DeleteClientContactApi", new[] { ann });
            Assert.Equal(bob, (int)Api.Get("api/ClientContactApi?clientId=" + id)["ClientContacts"].Single()["Id"]);
            // Deleting the contact deactivates its login rather than removing it.
            Assert.False(Api.Scalar<bool>("SELECT IsActive FROM ClientLogin WHERE ClientId = @id AND Email = 'a@x.test'", new { id }));
        }

        [Fact]
        public void Client5_OwnerInfo()
        {
            var id = NewClient(Tag());
            var suffix = Api.Get("api/OwnerInfoLookup").First(x => (string)x["text"] == "Jr.");
            var owner = (int)Api.Post("api/OwnerInfoApi", new
            {
                ClientId = id, FirstName = "Olga", LastName = "Owner", SuffixId = (string)suffix["value"], OwnershipPercent = 60m,
                FileName = "license.txt", FileData = Convert.ToBase64String(Encoding.UTF8.GetBytes("owner file"))
            })["Id"];
            var list = Api.Get("api/OwnerInfoApi/GetOwnerInfoList?clientId=" + id)["Data"];
            // The list shows the suffix's text, not its id.
            Assert.Equal("Jr.", (string)list.Single()["Suffix"]);
            Assert.Equal("Olga", (string)Api.Get("api/OwnerInfoGetApi?id=" + owner)["FirstName"]);
            Assert.Equal("owner file", Download("api/OwnerInfoApi/DownloadFile?id=" + owner));

            var contact = Api.Scalar<int>("INSERT INTO ClientContact (ClientId, FirstName) VALUES (@id, 'Carl') RETURNING Id", new { id });
            Api.Put("api/OwnerInfoApi", new { Id = contact, ClientId = id, FirstName = "Carl", LastName = "Contact" });
            Api.Put("api/OwnerInfoApi", new { Id = contact, ClientId = id, FirstName = "Carl", LastName = "Changed" });
            // After two PUTs for the same contact, the owner record tied to it has the later last
            // name.
            Assert.Equal("Changed", Api.Scalar<string>("SELECT LastName FROM OwnerInfo WHERE ClientContactId = @contact", new { contact }));

            Api.Delete("api/OwnerInfoApi", new { Id = owner });
            // Deleting the first owner leaves only the one created from the contact.
            Assert.Equal(1, Api.Get("api/OwnerInfoApi/GetOwnerInfoList?clientId=" + id)["Data"].Count());
        }

        [Fact]
        public void Client6_BankRelationships()
        {
            var id = NewClient(Tag());
            // Type 1 ties the relationship to a client through BankRelationshipTypeValue.
            var bank = (int)Api.Post("api/BankRelationshipApi", new { BankRelationshipTypeId = 1, BankRelationshipTypeValue = id, BankName = "First Bank", AccountNo = "123" })["Id"];
            var listPath = "api/BankRelationshipApi?BankRelationshipTypeValue=" + id + "&BankRelationshipTypeId=1";
            Assert.Equal("Pending", (string)Api.Get(listPath).Single()["Status"]);

            // Bank approval takes the ids and the approving user as CreatedBy.
            Api.Post("api/BankApprovalApi", new { Ids = new[] { bank }, CreatedBy = 1 });
            Assert.Equal("Approved", (string)Api.Get(listPath).Single()["Status"]);
            var info = Api.Get("api/BankRelationshipInfoApi?id=" + bank);
            Assert.True((bool)info["IsApproved"]);
            Assert.Equal("First Bank", (string)info["BankName"]);

            // DELETE takes a bare array of ids as its body.
            Api.Delete("api/BankRelationshipApi", new[] { bank });
            Assert.Empty(Api.Get(listPath));
        }

        [Fact]
        public void BankRelationship_ChangedAccount_NeedsApprovalAgain()
        {
            var bank = Api.Scalar<int>("INSERT INTO BankRelationship (BankRelationshipTypeId, BankRelationshipTypeValue, BankName, IsApproved) VALUES (1, 0, 'B', true) RETURNING Id");
            // Saving an approved relationship with a changed account number clears IsApproved.
            Api.Post("api/BankRelationshipApi", new { Id = bank, BankRelationshipTypeId = 1, BankName = "B", AccountNo = "999" });
            Assert.False(Api.Scalar<bool>("SELECT IsApproved FROM BankRelationship WHERE Id = @bank", new { bank }));
        }

        [Fact]
        public void Client7_Documents()
        {
            var id = NewClient(Tag());
            var file = Convert.ToBase64String(Encoding.UTF8.GetBytes("document body"));
            // Document type 1 attaches the file to a client.
            var doc = (int)Api.Post("api/DocumentApi", new { DocumentTypeId = 1, DocumentTypeValue = id, DocumentName = "Contract", FileName = "c.txt", FileData = file })["Id"];
            Assert.Equal("Contract", (string)Api.Get("api/DocumentApi?DocumentTypeValue=" + id + "&DocumentTypeId=1").Single()["DocumentName"]);
            Assert.Equal("document body", Download("api/DocumentDownloadApi?id=" + doc));

            var approvalDoc = (int)Api.Post("api/ClientApprovalDocumentApi", new { DocumentTypeId = 4, DocumentTypeValue = id, FileName = "a.txt", FileData = file })["Id"];
            Assert.Equal(approvalDoc, (int)Api.Get("api/ClientApprovalDocumentApi?clientSetupId=" + id).Single()["Id"]);
            // PUT with the ids removes approval documents from the client's list.
            Api.Put("api/ClientApprovalDocumentApi", new { Ids = new[] { approvalDoc } });
            Assert.Empty(Api.Get("api/ClientApprovalDocumentApi?clientSetupId=" + id));

            var assignment = Api.Scalar<int>("INSERT INTO Assignment (ClientId) VALUES (@id) RETURNING Id", new { id });
            // Type 5 keys the document by assignment id; casting text to bytea stores its bytes.
            Api.Sql("INSERT INTO Document (DocumentTypeId, DocumentTypeValue, FileName, FileData) VALUES (5, @assignment, 'inv.txt', 'invoice scan'::bytea)", new { assignment });
            // The invoice document download is looked up by assignment id.
            Assert.Equal("invoice scan", Download("api/InvoiceDocumentDownloadApi?id=" + assignment));
        }

        [Fact]
        public void Client8_NotesHistory()
        {
            var id = NewClient(Tag());
            var user = Api.Scalar<int>("INSERT INTO AppUser (UserName, FirstName, LastName) VALUES (@name, 'Nora', 'Notes') RETURNING Id", new { name = Tag() });
            Api.Post("api/NotesApi", new { TypeId = 1, TypeValue = id, Notes = "first", UserId = user });
            Api.Post("api/NotesApi", new { TypeId = 1, TypeValue = id, Notes = "second", UserId = user });
            var notes = Api.Get("api/NotesApi?TypeId=1&TypeValue=" + id);
            // Notes come back newest first.
            Assert.Equal(new[] { "second", "first" }, notes.Select(n => (string)n["Notes"]));
            // CreatedByName joins the author's first and last names with a space.
            Assert.Equal("Nora Notes", (string)notes[0]["CreatedByName"]);
        }

        [Fact]
        public void Client9_ClientPricing()
        {
            var lookups = Api.Get("api/ClientPricingLookup");
            foreach (var name in new[] { "InterestRate", "InterestCalc", "CollectionDaysType", "CollectedFunds", "MinInterest", "MinCollateralMgmt" })
            {
                // Builds each endpoint name from the list, e.g.
                // "api/ClientPricingInterestRateLookUpApi"; each must return at least one entry.
                Assert.NotEmpty(Api.Get("api/ClientPricing" + name + "LookUpApi"));
            }

            var id = NewClient(Tag());
            var rateType = (string)lookups["InterestRateType"].First()["value"];
            var first = Api.Post("api/ClientPricingApi", new { ClientId = id, InterestRateTypeId = rateType, InterestRate = 2.5m });
            var second = Api.Post("api/ClientPricingApi", new { ClientId = id, InterestRateTypeId = rateType, InterestRate = 3.25m, FactoringFee = 1.5m });
            // A second save for the same client updates the existing pricing row.
            Assert.Equal((int)first["Id"], (int)second["Id"]);
            var pricing = Api.Get("api/ClientPricingApi?clientId=" + id)["Data"];
            Assert.Equal(3.25m, (decimal)pricing["InterestRate"]);
            Assert.Equal(rateType, (string)pricing["InterestRateTypeId"]);
        }

        [Fact]
        public void ClientPricing_UnknownClient_ReportsNotFound()
        {
            // An unknown client id yields Status 0 instead of an error response.
            Assert.Equal(0, (int)Api.Get("api/ClientPricingApi?clientId=-1")["Status"]);
        }
    }
}
