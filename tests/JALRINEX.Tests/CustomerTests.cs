/*
 * Exercises the customer endpoints end to end: each test seeds rows directly with Api.Scalar and
 * Api.Sql, calls an endpoint through Api.Get, Post, Put or Send, then checks the JSON response or
 * the stored rows. The private helpers Client, Customer and Invoice build the fixtures and give
 * every generated name and number a random Guid fragment. Because of that fragment, tests can
 * share one database without colliding on unique names or name searches. Nothing is cleaned up
 * afterwards, so assertions filter by the fresh ids or names. In responses, Status 1 marks success
 * and 0 marks failure.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;

namespace JALRINEX.Tests
{
    public class CustomerTests
    {
        /// <summary>
        /// Appends the first 8 hex digits of a new Guid ("N" format has no hyphens), so searches
        /// and duplicate-name checks match only the row made by the calling test.
        /// </summary>
        private static string Unique(string prefix)
        {
            return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Inserts a bare Client with an 8-character random ClientNo and returns the new Id through
        /// RETURNING, PostgreSQL syntax the whole file relies on.
        /// </summary>
        private static int Client()
        {
            return Api.Scalar<int>("INSERT INTO Client (ClientNo, ClientName) VALUES (@No, @Name) RETURNING Id", new { No = Guid.NewGuid().ToString("N").Substring(0, 8), Name = Unique("Client") });
        }

        /// <summary>
        /// Seeds a customer with a fixed Dallas address, phone and CreditLimit 5000. A positive
        /// clientId also links it to that client with a ClientCustomer CreditLimit of 4000. The
        /// default 0 leaves it unlinked, which Customer10 relies on when it expects no relationship
        /// before posting one.
        /// </summary>
        private static int Customer(string name, int clientId = 0)
        {
            var id = Api.Scalar<int>("INSERT INTO Customer (CustomerNo, CustomerName, City, Phone, Zip, CreditLimit) VALUES (@No, @name, 'Dallas', '214-555-0100', '75201', 5000) RETURNING Id",
                new { No = Guid.NewGuid().ToString("N").Substring(0, 10), name });
            if (clientId > 0)
            {
                Api.Sql("INSERT INTO ClientCustomer (ClientId, CustomerId, CreditLimit) VALUES (@clientId, @id, 4000)", new { clientId, id });
            }
            return id;
        }

        /// <summary>
        /// InvoiceDate is today minus daysOld days (date minus integer in PostgreSQL), and the
        /// tests treat amount minus paid as the open balance, so (300, 100) leaves 200 outstanding.
        /// </summary>
        private static void Invoice(int clientId, int customerId, decimal amount, decimal paid, int daysOld)
        {
            Api.Sql("INSERT INTO Invoice (ClientId, CustomerId, InvoiceNo, InvoiceDate, Amount, PaidAmount) VALUES (@clientId, @customerId, @No, current_date - @daysOld, @amount, @paid)",
                new { clientId, customerId, No = Guid.NewGuid().ToString("N").Substring(0, 8), daysOld, amount, paid });
        }

        [Fact]
        public void Customer1_MasterCustomerDetail()
        {
            var name = Unique("Acme");
            var saved = Api.Post("api/MasterCustomerApi", new { CustomerName = name, City = "Austin", Zip = "73301", CountryId = 1, CustomerTypeId = 1, CreditLimit = 2500 });
            Assert.Equal(1, (int)saved["Status"]);
            var id = (int)saved["Id"];
            // No CustomerNo is sent, so the save is expected to generate one; it is read back here
            // and reused to query the number-based endpoints.
            var number = Api.Scalar<string>("SELECT CustomerNo FROM Customer WHERE Id = @id", new { id });
            Assert.False(string.IsNullOrEmpty(number));

            Assert.Equal(name, (string)Api.Get("api/CustomerApi?customerID=" + id)["CustomerName"]);
            // These lookups assume CountryId 1 and CustomerTypeId 1 are seeded as United States
            // and Commercial.
            Assert.Equal("United States", (string)Api.Get("api/MasterCustomerEditApi?CustomerId=" + id)["Country"]);
            Assert.Equal("Commercial", (string)Api.Get("api/CustomerNameSearchApi?customerName=" + id)["CustomerType"]);
            Assert.Equal(name, (string)Api.Get("api/MasterCustomerEditApi?CustomerId=" + id)["CustomerName"]);
            Assert.Equal(number, (string)Api.Get("api/CustomerNumberforCustomerApi?customerid=" + id));
            Assert.Contains("Austin", (string)Api.Get("api/CustomerAddressApi?id=" + id));
            Assert.Contains(Api.Get("api/CustomerFilterApi?name=" + Uri.EscapeDataString(name)), x => (int)x["value"] == id);
            Assert.Contains(Api.Get("api/MasterCustomerFilterApi?name=" + number), x => (int)x["value"] == id);
            Assert.Contains(Api.Get("api/CustomerNoFilterApi?number=" + number), x => (string)x["text"] == number);
            Assert.Contains(Api.Get("api/CustomerLookup"), x => (int)x["value"] == id);
            Assert.Contains(Api.Get("api/CustomerNumberLookup"), x => (string)x["text"] == number);
            Assert.Contains(Api.Get("api/CustomerNameLookup/GetCustomerforLookup"), x => (string)x["value"] == id.ToString());
            Assert.Contains(Api.Get("api/CustomerTypeLookupApi"), x => (string)x["text"] == "Government");

            // Links the customer with CreditLimit 1000, then adds a 300 invoice with 100 paid and
            // a 150 order. Balance is 300 - 100 = 200, and AvailableCredit is 1000 - 200 - 150 =
            // 650, so the endpoint is expected to subtract both open invoices and orders.
            var client = Client();
            Api.Sql("INSERT INTO ClientCustomer (ClientId, CustomerId, CreditLimit) VALUES (@client, @id, 1000)", new { client, id });
            Invoice(client, id, 300, 100, 5);
            Api.Sql("INSERT INTO Orders (ClientId, CustomerId, Amount) VALUES (@client, @id, 150)", new { client, id });
            Assert.Equal(200m, (decimal)Api.Get("api/CustomerInfoApi?clientId=" + client + "&customerID=" + id)["Balance"]);
            Assert.Equal(650m, (decimal)Api.Get("api/OrderCustomerInfoDetails?CustomerId=" + id + "&ClientId=" + client)["AvailableCredit"]);
            Assert.Equal(id, (int)Api.Get("api/CustomerbyCustomerNo?customerNo=" + number + "&clientId=" + client));
            Assert.Contains(Api.Get("api/CustomerNameLookup/GetCustomerLookupforStatements"), x => (string)x["value"] == id.ToString());
        }

        [Fact]
        public void Customer2_ClientCustomer()
        {
            var client = Client();
            var name = Unique("Test Linked");
            var saved = Api.Post("api/ClientCustomerApi", new { CustomerName = name, ClientId = client, ClientCustomerNo = "C-77", CreditLimit = 900 });
            Assert.Equal(1, (int)saved["Status"]);
            // The posted ClientCustomerNo is expected on the link row for this client and the new
            // customer.
            Assert.Equal("C-77", Api.Scalar<string>("SELECT ClientCustomerNo FROM ClientCustomer WHERE ClientId = @client AND CustomerId = @Id", new { client, Id = (int)saved["Id"] }));
            // The parameterless GET returns one customer that need not be the one just posted, so
            // the test only checks that its name contains "Test" and that it matches its stored
            // Customer row.
            var found = Api.Get("api/ClientCustomerApi");
            Assert.Contains("Test", (string)found["CustomerName"]);
            var stored = Api.Rows("SELECT CustomerNo, CustomerName FROM Customer WHERE Id = @Id", new { Id = (int)found["Id"] }).Single();
            // PostgreSQL folds unquoted column names to lowercase, so the dynamic row is read as
            // customerno and customername.
            Assert.Equal((string)stored.customerno, (string)found["CustomerNo"]);
            Assert.Equal((string)stored.customername, (string)found["CustomerName"]);
        }

        [Fact]
        public void Customer3_MasterCustomerList()
        {
            var name = Unique("Listed");
            var id = Customer(name);
            // Filtering by the unique name should give exactly one record, the seeded customer.
            var list = Api.Put("api/MasterCustomerListApi", new { CustomerName = name, Draw = 3, Length = 10 });
            Assert.Equal(1, (int)list["recordsTotal"]);
            Assert.Equal(id, (int)list["data"][0]["Id"]);
            foreach (var type in new[] { "Excel", "PDF" })
            {
                // Posting with reportType returns a file; only status 200 and a non-empty body are
                // checked for each format.
                var file = Api.Send(HttpMethod.Post, "api/MasterCustomerListApi", new { CustomerName = name, reportType = type });
                Assert.Equal(HttpStatusCode.OK, file.StatusCode);
                Assert.True(file.Content.ReadAsByteArrayAsync().Result.Length > 0);
            }
            // Of the two name rows only one has IsDBA true, so the DBA endpoint is expected to
            // return just that one.
            Api.Sql("INSERT INTO CustomerNameAddress (CustomerId, Name, IsDBA) VALUES (@id, 'Trade Name', true), (@id, 'Old Address', false)", new { id });
            Assert.Single(Api.Get("api/CustomerSetupAsDBAApi?customerId=" + id));
        }

        [Fact]
        public void Customer4_CustomerBalances()
        {
            var client = Client();
            var id = Customer(Unique("Owing"), client);
            Invoice(client, id, 100, 0, 10);
            Invoice(client, id, 200, 50, 45);
            Invoice(client, id, 80, 80, 100);
            // Invoices are 10, 45 and 100 days old. The unpaid 100 is Current, 200 - 50 = 150 is
            // Over30, and the fully paid 80 adds nothing, giving a Balance of 250.
            var row = Api.Get("api/MasterCustomerBalancesApi?CustomerId=" + id).Single();
            Assert.Equal(100m, (decimal)row["Current"]);
            Assert.Equal(150m, (decimal)row["Over30"]);
            Assert.Equal(250m, (decimal)row["Balance"]);
            Assert.Equal(2, Api.Get("api/MasterCustomerBalancesApi?ClientId=" + client + "&CustomerId=" + id).Count());

            // POST takes one object and PUT takes an array; after both, the stored CreditCodeId is
            // the PUT's 5.
            Assert.Equal(1, (int)Api.Post("api/MasterCustomerBalancesApi", new { ClientId = client, CustomerId = id, CreditCodeId = 3 })["Status"]);
            Assert.Equal(1, (int)Api.Put("api/MasterCustomerBalancesApi", new[] { new { ClientId = client, CustomerId = id, CreditCodeId = 5 } })["Status"]);
            Assert.Equal(5, Api.Scalar<int>("SELECT CreditCodeId FROM ClientCustomer WHERE CustomerId = @id", new { id }));
            // Revoking UPDATE on ClientCustomer from the jalrinex role is expected to make the
            // next PUT fail in the database, and the endpoint should then report Status 0. The
            // GRANT in finally restores the permission even when the assertion throws, because the
            // role change outlives this test.
            Api.Sql("REVOKE UPDATE ON ClientCustomer FROM jalrinex");
            try
            {
                Assert.Equal(0, (int)Api.Put("api/MasterCustomerBalancesApi", new[] { new { ClientId = client, CustomerId = id, CreditCodeId = 3 } })["Status"]);
            }
            finally
            {
                Api.Sql("GRANT UPDATE ON ClientCustomer TO jalrinex");
            }
        }

        [Fact]
        public void Customer5_CustomerContacts()
        {
            var id = Customer(Unique("Contacts"));
            var saved = Api.Post("api/MasterCustomerContactsApi", new { CustomerId = id, FirstName = "Ann", Email = "ann@example.com" });
            Assert.Equal(1, (int)saved["Status"]);
            Assert.Equal("Ann", (string)Api.Get("api/MasterCustomerContactsApi?CustomerId=" + id).Single()["FirstName"]);
            // The response is ignored; the GET's effect is checked through IsEmail on the stored
            // contact.
            Api.Get("api/ContactEmailUpdateApi?ContactId=" + (int)saved["Id"]);
            Assert.True(Api.Scalar<bool>("SELECT IsEmail FROM CustomerContact WHERE Id = @Id", new { Id = (int)saved["Id"] }));
        }

        [Fact]
        public void Customer6_CreditInfoAndLineTypeHistory()
        {
            var id = Customer(Unique("Credit"));
            Assert.Equal(1, (int)Api.Post("api/MasterCustomerCreditInfoApi", new { CustomerId = id, LineType = "Approved", CreditLimit = 8000 })["Status"]);
            // A second save with the same LineType and limit, differing only in DunsNo, is
            // expected to add no history entry.
            Api.Post("api/MasterCustomerCreditInfoApi", new { CustomerId = id, LineType = "Approved", CreditLimit = 8000, DunsNo = "123" });
            var history = Api.Get("api/CustomerLineTypeHistoryApi?CustomerId=" + id);
            Assert.Single(history);
            Assert.Equal(8000m, Api.Scalar<decimal>("SELECT CreditLimit FROM Customer WHERE Id = @id", new { id }));
        }

        [Fact]
        public void Customer7_NamesAndAddresses()
        {
            var id = Customer(Unique("Names"));
            var saved = Api.Post("api/MasterCustomerNamesAdderessApi", new { CustomerId = id, Name = "North Branch", City = "Tulsa" });
            // Passing the first save's Id turns this POST into an update, so one record remains
            // with the new City.
            Api.Post("api/MasterCustomerNamesAdderessApi", new { Id = (int)saved["Id"], CustomerId = id, Name = "North Branch", City = "Tyler" });
            var list = Api.Get("api/MasterCustomerNamesAdderessApi?CustomerId=" + id + "&Draw=1");
            Assert.Equal(1, (int)list["recordsTotal"]);
            Assert.Equal("Tyler", (string)list["data"][0]["City"]);
        }

        [Fact]
        public void Customer8_CustomerNotes()
        {
            var id = Customer(Unique("Notes"));
            Assert.Equal(1, (int)Api.Post("api/MasterCustomerNotesApi", new { CustomerId = id, Notes = "first" })["Status"]);
            Assert.Equal(1, (int)Api.Post("api/CustomerNotesApi", new { CustomerId = id, Notes = "second" })["Status"]);
            // Notes posted through two endpoints share one store; index 0 is expected to be the
            // newest, and the master endpoint counts both.
            Assert.Equal("second", (string)Api.Get("api/CustomerNotesApi?CustomerId=" + id)[0]["Notes"]);
            Assert.Equal(2, Api.Get("api/MasterCustomerNotesApi?CustomerId=" + id).Count());
        }

        [Fact]
        public void Customer9_CustomerClientList()
        {
            var client = Client();
            // Both customers are linked, but only the second has an open invoice of 50. The client
            // list counts both, while the unpaid lookup returns only that one.
            Customer(Unique("Paid"), client);
            var owing = Customer(Unique("Unpaid"), client);
            Invoice(client, owing, 50, 0, 1);
            var list = Api.Put("api/CustomerClientListApi", new { ClientId = client, Draw = 1 });
            Assert.Equal(2, (int)list["recordsTotal"]);
            Assert.Equal(1, (int)Api.Get("api/CustomerClientListApi")["Status"]);
            Assert.Equal(HttpStatusCode.OK, Api.Send(HttpMethod.Post, "api/CustomerClientListApi", new { ClientId = client }).StatusCode);
            Assert.Equal(2, Api.Get("api/CustomerLookupforClient?ClientId=" + client).Count());
            Assert.Equal(owing, (int)Api.Get("api/UnPaidCustomerLookUpApi?ClientId=" + client).Single()["value"]);
        }

        [Fact]
        public void Customer10_CustomerClientRelationship()
        {
            var client = Client();
            var name = Unique("Relation");
            var id = Customer(name);
            Assert.Contains(Api.Get("api/CustomerClientRelationshipFilteredApi?Phone=&searchTerm=" + Uri.EscapeDataString(name)), x => (int)x["Id"] == id);
            // BillingCity comes from the Dallas address the Customer helper always sets.
            Assert.Equal("Dallas", (string)Api.Get("api/CustomerClientRelationshipApi?customerId=" + id)["BillingCity"]);
            // With clientId added, this GET is expected to answer whether a link exists; here it
            // is false because the customer was created without a client.
            Assert.False((bool)Api.Get("api/CustomerClientRelationshipApi?clientId=" + client + "&customerId=" + id));
            var saved = Api.Post("api/CustomerClientRelationshipApi", new { ClientId = client, CustomerId = id, CreditLimit = 700, CreditInsuranceCarrier = "Euler" });
            Assert.Equal(1, (int)saved["Status"]);
            Assert.True((bool)Api.Get("api/CustomerClientRelationshipApi?clientId=" + client + "&customerId=" + id));
            Assert.Equal("Euler", (string)Api.Get("api/CustomerClientRelationshipFilteredApi?id=" + (int)saved["Id"])["CreditInsuranceCarrier"]);
            // A second POST for the same pair, without credit details, is expected to be refused.
            Assert.Equal(0, (int)Api.Post("api/CustomerClientRelationshipApi", new { ClientId = client, CustomerId = id })["Status"]);
        }

        [Fact]
        public void Customer11_CustomerQueue()
        {
            var client = Client();
            var master = Customer(Unique("Master"));
            // There is one queue entry per action: assign, create, set up as DBA and delete. Only
            // the first is tied to an order, so assignment can be checked through the order's
            // CustomerId.
            var names = new[] { Unique("QAssign"), Unique("QCreate"), Unique("QDba"), Unique("QDelete") };
            var order = Api.Scalar<int>("INSERT INTO Orders (ClientId, Amount) VALUES (@client, 10) RETURNING Id", new { client });
            var ids = names.Select((name, i) => Api.Scalar<int>("INSERT INTO CustomerQueue (ClientId, CustomerName, OrderId) VALUES (@client, @name, @orderId) RETURNING Id", new { client, name, orderId = i == 0 ? order : (int?)null })).ToArray();
            Assert.Contains(Api.Get("api/CustomerQueueApi"), x => (int)x["Id"] == ids[0]);
            Assert.Single(Api.Post("api/CustomerQueueApi", new { ClientId = client, CustomerName = names[1] }));
            Assert.NotEmpty(Api.Get("api/CustomerQueueSearchListApi?name=Master&phone=&cityStateZip=Dallas"));

            Assert.Equal(1, (int)Api.Put("api/CustomerQueueApi", new { Id = ids[0], CustomerId = master })["Status"]);
            Assert.Equal(master, Api.Scalar<int>("SELECT CustomerId FROM Orders WHERE Id = @order", new { order }));
            var created = Api.Post("api/CustomerQueueSearchListApi", new { Id = ids[1] });
            Assert.Equal(names[1], Api.Scalar<string>("SELECT CustomerName FROM Customer WHERE Id = @Id", new { Id = (int)created["Id"] }));
            Assert.Equal(1, (int)Api.Post("api/CustomerSetupAsDBAApi", new { Id = ids[2], CustomerId = master })["Status"]);
            Assert.Equal(1, Api.Scalar<int>("SELECT count(*) FROM CustomerNameAddress WHERE CustomerId = @master AND IsDBA", new { master }));
            Assert.Equal(1, (int)Api.Put("api/CustomerQueueSearchListApi", new { Ids = new[] { ids[3] } })["Status"]);
            // The client started with no ClientCustomer rows, so the expected 2 are links made by
            // the queue actions above.
            Assert.Equal(2, Api.Scalar<int>("SELECT count(*) FROM ClientCustomer WHERE ClientId = @client", new { client }));
            Assert.DoesNotContain(Api.Get("api/CustomerQueueApi"), x => ids.Contains((int)x["Id"]));
            Assert.Equal(HttpStatusCode.OK, Api.Send(HttpMethod.Get, "api/CustomerQueueExportApi?reportType=PDF").StatusCode);
        }

        [Fact]
        public void Customer12_CustomerMerge()
        {
            var client = Client();
            // Both customers are linked to the client, so merging should leave one link. The 40
            // invoice and the charge-back should move to the kept customer, and the duplicate
            // should be deactivated rather than deleted.
            var from = Customer(Unique("Dup"), client);
            var to = Customer(Unique("Keep"), client);
            Invoice(client, from, 40, 0, 1);
            Api.Sql("INSERT INTO ChargeBack (ClientId, CustomerId) VALUES (@client, @from)", new { client, from });
            Assert.Equal(40m, (decimal)Api.Get("api/CustomerMergeApi?customerId=" + from)["Balance"]);
            Assert.Equal(1, (int)Api.Post("api/CustomerMergeApi", new { CustomerId = from, MergeToCustomerId = to })["Status"]);
            Assert.Equal(40m, (decimal)Api.Get("api/CustomerMergeApi?customerId=" + to)["Balance"]);
            Assert.Equal(1, Api.Scalar<int>("SELECT count(*) FROM ClientCustomer WHERE ClientId = @client", new { client }));
            Assert.False(Api.Scalar<bool>("SELECT IsActive FROM Customer WHERE Id = @from", new { from }));
            Assert.Equal(1, Api.Scalar<int>("SELECT count(*) FROM ChargeBack WHERE CustomerId = @to", new { to }));
        }

        [Fact]
        public void SaveCustomer_RequiresName_AndRejectsDuplicate()
        {
            // A missing CustomerName is rejected, and so is reusing an existing customer's exact
            // name, even with another Zip.
            Assert.Equal(0, (int)Api.Post("api/MasterCustomerApi", new { City = "Austin" })["Status"]);
            var name = Unique("Twice");
            Customer(name);
            Assert.Equal(0, (int)Api.Post("api/MasterCustomerApi", new { CustomerName = name, Zip = "75201" })["Status"]);
        }

        [Fact]
        public void QueueAssign_WithoutMasterCustomer_Fails()
        {
            var client = Client();
            var queued = Api.Scalar<int>("INSERT INTO CustomerQueue (ClientId, CustomerName) VALUES (@client, 'X') RETURNING Id", new { client });
            // The entry was inserted without a Status, so Pending is the column default; a failed
            // assignment must leave it unchanged.
            Assert.Equal(0, (int)Api.Put("api/CustomerQueueApi", new { Id = queued })["Status"]);
            Assert.Equal("Pending", Api.Scalar<string>("SELECT Status FROM CustomerQueue WHERE Id = @queued", new { queued }));
        }
    }
}
