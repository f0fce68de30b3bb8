/*
 * Integration tests for receivable reports. Each test inserts invoices or loan transactions for a
 * fresh client and customer, then calls the aging, discount, paid, charge-back, surcharge and
 * statement endpoints and checks the figures and exported files. The Invoice helper dates each
 * invoice a given number of days back, with a due date 30 days later, so the age argument decides
 * which aging bucket a row lands in. Row narrows report output to this test's customer, and Export
 * requires HTTP 200 before returning the body as text.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JALRINEX.Tests
{
    public class ReceivablesTests
    {
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly int client;
        private readonly int customer;
        /// <summary>
        /// Builds a new anonymous body on each read; most report calls send only the client id.
        /// </summary>
        private object ByClient => new { ClientId = client };

        /// <summary>
        /// Runs once per test under xUnit, so each test starts with its own client and customer.
        /// The customer's number is the tag and its email is the tag at example.com.
        /// </summary>
        public ReceivablesTests()
        {
            client = Api.Scalar<int>("INSERT INTO Client (ClientNo, ClientName) VALUES (@tag, 'Client ' || @tag) RETURNING Id", new { tag });
            customer = Api.Scalar<int>("INSERT INTO Customer (CustomerNo, CustomerName, Email) VALUES (@tag, 'Cust ' || @tag, @tag || '@example.com') RETURNING Id", new { tag });
        }

        /// <summary>
        /// extra and values are raw SQL fragments spliced into the column and value lists. Each
        /// must begin with a comma, and both must list the same number of items. The tag is
        /// appended to the invoice number so later checks can find it by text. For example, age 80
        /// gives an invoice date 80 days ago and a due date 50 days ago.
        /// </summary>
        private int Invoice(string no, int age, decimal amount, string extra = "", string values = "")
        {
            return Api.Scalar<int>($@"INSERT INTO Invoice (ClientId, CustomerId, InvoiceNo, InvoiceDate, DueDate, Amount{extra})
                VALUES (@client, @customer, @no, current_date - @age, current_date - @age + 30, @amount{values}) RETURNING Id",
                new { client, customer, no = no + tag, age, amount });
        }

        private string Export(string path, object body)
        {
            var response = Api.Send(HttpMethod.Post, "api/" + path, body);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Sends a PUT with the client-id body and returns only the Data member of the reply.
        /// </summary>
        private JToken Data(string api) => Api.Put("api/" + api, ByClient)["Data"];

        /// <summary>
        /// Single throws when the customer has no row or more than one, so this helper also fails
        /// the test when the customer appears in zero or several rows.
        /// </summary>
        private JToken Row(JToken rows) => rows.Single(r => (int)r["CustomerId"] == customer);

        [Fact]
        public void Receivables1_ARAging()
        {
            Invoice("A", 10, 100);
            Invoice("B", 80, 250);
            Assert.Contains(Api.Get("api/ARAgingApi")["Data"]["Clients"], c => (int)c["value"] == client);
            var row = Row(Data("ARAgingApi"));
            // Invoice A is due 20 days from now, so it counts as current. B fell due 50 days ago,
            // which lands in the 31 to 60 day bucket.
            Assert.Equal(100m, (decimal)row["Current"]);
            Assert.Equal(250m, (decimal)row["Days31To60"]);
            // The two export bodies are joined before the check, so the invoice number has to
            // appear in at least one of them; both exports must still return HTTP 200.
            Assert.Contains("B" + tag, Export("ARAgingApi", ByClient) + Export("ClientAgingExportApi", new { ClientId = client, AsOfDate = DateTime.Today, reportType = "PDF", AssignmentNo = "null", InvoiceNo = "null" }));
        }

        [Fact]
        public void Receivables2_InvoiceDateAging()
        {
            Invoice("A", 100, 70);
            // The expected bucket follows the invoice date: 100 days since invoicing falls in 91
            // to 120, although the due date was only 70 days ago.
            Assert.Equal(70m, (decimal)Row(Data("InvoiceDateAgingApi"))["Days91To120"]);
            Assert.Contains("Cust " + tag, Export("InvoiceDateAgingApi", ByClient));
        }

        [Fact]
        public void Receivables3_IneligibleInvoices()
        {
            Invoice("A", 5, 10);
            // X is marked ineligible with code 7, so filtering by reason code "7" must return X
            // alone while the eligible A stays out.
            Invoice("X", 5, 20, ", IsEligible, IneligibleCodeId", ", false, 7");
            var rows = Api.Put("api/IneligibleInvoiceApi", new { ClientId = client, ReasonCode = "7" })["Data"];
            Assert.Equal("X" + tag, (string)rows.Single()["InvoiceNo"]);
            // With reason code "0", the client version is still expected to return a single row
            // out of the two invoices.
            Assert.Single(Api.Put("api/ClientIneligibleInvoiceApi", new { ClientId = client, ReasonCode = "0" })["Data"]);
            Assert.Contains("X" + tag, Export("ClientIneligibleInvoiceApi", new { ClientId = client, InvoiceNo = "null", ReasonCode = "null" }));
        }

        [Fact]
        public void Receivables3_ClientVersionNeedsClient()
        {
            // A zero client id is refused with Status 0 instead of a data list.
            Assert.Equal(0, (int)Api.Put("api/ClientIneligibleInvoiceApi", new { ClientId = 0 })["Status"]);
        }

        [Fact]
        public void Receivables4_ClientAging()
        {
            Invoice("A", 5, 10);
            Invoice("B", 40, 30);
            Assert.Equal("Cust " + tag, (string)Api.Get("api/ClientAgingApi?clientId=" + client).Single()["text"]);
            var model = new { ClientId = client, AsOfDate = DateTime.Today, InvoiceNo = "B" + tag };
            // The unfiltered aging sums both invoices, 10 + 30 = 40, even though the model names
            // invoice B.
            Assert.Equal(40m, (decimal)Row(Api.Post("api/ClientAgingApi", model))["Balance"]);
            // The invoice-level call is expected to return both invoices.
            Assert.Equal(2, Api.Post("api/ClientAgingInvoiceApi", model).Count());
            // The filtered call keeps only invoice B, so the balance is its 30.
            Assert.Equal(30m, (decimal)Row(Api.Post("api/ClientAgingFilteredApi", model))["Balance"]);
            // Days is counted from B's invoice date, 40 days back.
            Assert.Equal(40, (int)Api.Put("api/ClientAgingFilteredApi", model).Single()["Days"]);
        }

        [Fact]
        public void Receivables5_PaidInvoices()
        {
            // P is paid in full today and O stays open, so each paid-invoice call should return P
            // alone.
            Invoice("P", 20, 50, ", PaidAmount, PaidDate", ", 50, current_date");
            Invoice("O", 20, 60);
            Assert.Single(Api.Get("api/PaidInvoiceApi?clientId=" + client));
            Assert.Equal(50m, (decimal)Api.Post("api/PaidInvoiceApi", ByClient).Single()["PaidAmount"]);
            // A FromDate of today still includes P, because its PaidDate is current_date.
            Assert.Equal("P" + tag, (string)Api.Put("api/PaidInvoiceApi", new { ClientId = client, FromDate = DateTime.Today }).Single()["InvoiceNo"]);
            Assert.Equal(1, (int)Api.Put("api/PaidInvoiceExportApi", ByClient).Single()["InvoiceCount"]);
            Assert.Contains("P" + tag, Export("PaidInvoiceExportApi", new { ClientId = client, reportType = "PDF" }));
        }

        [Fact]
        public void Receivables6_NonFactoredInvoices()
        {
            // F takes the table default for IsFactored. Only N, inserted as not factored, is
            // expected in the lists.
            Invoice("N", 3, 80, ", IsFactored", ", false");
            Invoice("F", 3, 90);
            Assert.Single(Api.Get("api/NonFactoredInvoiceFilteredListApi?ClientId=" + client));
            Assert.Equal(80m, (decimal)Api.Put("api/NonFactoredInvoiceFilteredListApi", ByClient).Single()["Amount"]);
            Assert.Equal("N" + tag, (string)Api.Post("api/NonFactoredInvoiceFilteredListApi", ByClient).Single()["InvoiceNo"]);
            Assert.Contains("N" + tag, Export("NonFactoredInvoiceExportListApi", new { ClientId = client, reportType = "Excel" }));
        }

        [Fact]
        public void Receivables7_OpenDiscount()
        {
            // Only D carries a stored discount amount, so the open discount report returns one row
            // with 2.
            Invoice("D", 3, 100, ", DiscountAmount", ", 2");
            Invoice("E", 3, 100);
            Assert.Equal(2m, (decimal)Data("OpenDiscountApi").Single()["DiscountAmount"]);
            Assert.Contains("D" + tag, Export("OpenDiscountApi", new { ClientId = client, InvoiceNo = "null" }) + Export("OpenDiscountExportApi", ByClient));
        }

        [Fact]
        public void Receivables7_DiscountOfTermsFactoredOnly()
        {
            // Terms of 2 percent within 10 days give the factored invoice T a discount of 2 on
            // 100. The non-factored N is left out of both the discount report and the aging
            // balance, which stays at 100 instead of 150.
            var terms = Api.Scalar<int>("INSERT INTO Terms (TermName, Days, DiscountPercent, DiscountDays) VALUES (@tag, 30, 2, 10) RETURNING Id", new { tag });
            Invoice("T", 3, 100, ", TermsId", ", " + terms);
            Invoice("N", 3, 50, ", IsFactored", ", false");
            Assert.Equal(2m, (decimal)Data("OpenDiscountApi").Single()["DiscountAmount"]);
            Assert.Equal(100m, (decimal)Row(Data("ARAgingApi"))["Balance"]);
        }

        [Fact]
        public void Receivables8_CustomerAging()
        {
            Invoice("A", 150, 40);
            Assert.Equal(40m, (decimal)Row(Api.Put("api/CustomerAgingApi", new { CustomerId = customer })["Data"])["Over120"]);
            Assert.Contains("Cust " + tag, Export("CustomerAgingApi", new { CustomerId = customer }));
        }

        [Fact]
        public void Receivables9_ChargeBacks()
        {
            // Invoice returns the new row id, which the charge-back transaction links to.
            var invoice = Invoice("C", 3, 100);
            Api.Sql("INSERT INTO LoanTransaction (ClientId, CustomerId, InvoiceId, TransactionType, ChargeBackType, Amount) VALUES (@client, @customer, @invoice, 'ChargeBack', 1, 45)", new { client, customer, invoice });
            // The lookup data is expected to carry two entries under Extra.
            Assert.Equal(2, Api.Get("api/ChargeBackApi")["Data"]["Extra"].Count());
            Assert.Equal("C" + tag, (string)Api.Put("api/ChargeBackApi", new { ClientId = client, ChargeBackType = 1 }).Single()["InvoiceNo"]);
            // No charge-back of type 2 exists for this client, so that filter returns an empty
            // list.
            Assert.Empty(Api.Put("api/ChargeBackApi", new { ClientId = client, ChargeBackType = 2 }));
            // The customer lookup returns its ids as strings, hence the comparison with
            // customer.ToString().
            Assert.Equal(customer.ToString(), (string)Api.Get("api/ChargeBackCustomerLookUpApi/GetChargeBackCustomerNameLookUp?clientId=" + client).Single()["value"]);
            Assert.Equal(45m, (decimal)Api.Get("api/ChargeBackCustomerLookUpApi/GetChargeBackFilteredCustomerList?ClientId=" + client).Single()["Amount"]);
            Assert.Single(Api.Get("api/ChargeBackCustomerLookUpApi/GetChargeBackFilteredInvoiceList?ClientId=" + client));
            Assert.Contains("C" + tag, Export("ChargeBackCustomerLookUpApi", new { ClientId = client, reportType = "Excel" }) + Export("ChargeBackApi", ByClient));
        }

        [Fact]
        public void Receivables10_Surcharge()
        {
            // Two surcharges, 12 yesterday and 8 today, give a client total of 20. With AsOfDate
            // set to yesterday, only the 12 is counted.
            Api.Sql("INSERT INTO LoanTransaction (ClientId, TransactionType, Amount, TransactionDate) VALUES (@client, 'Surcharge', 12, current_date - 1), (@client, 'Surcharge', 8, current_date)", new { client });
            Assert.Equal(20m, (decimal)Data("SurchargeReportApi").Single()["SurchargeAmount"]);
            Assert.Equal(12m, (decimal)Api.Put("api/SurchargeReportOnClientListApi", new { ClientId = client, AsOfDate = DateTime.Today.AddDays(-1) })["ResponseObject"].Single()["SurchargeAmount"]);
            Assert.Contains("Client " + tag, Export("SurchargeReportApi", ByClient) + Export("SurchargeReportOnClientListApi", new { ClientId = client, ReportType = "PDF" }));
        }

        [Fact]
        public void Receivables11_CustomerStatement()
        {
            Invoice("S", 3, 75);
            // The comma in the client name exercises CSV quoting: the statement's first data row
            // must hold the name in quotes.
            Api.Sql("UPDATE Client SET ClientName = 'Client, ' || @tag WHERE Id = @client", new { tag, client });
            Assert.Contains("S" + tag, Export("CustomerStatementApi", new { CustomerId = customer, CustomerName = "Cust " + tag }));
            // The statement file sits in a jalrinex-statements folder under the temp path. It is
            // named after the customer name with its space removed, plus a suffix; Single fails if
            // none or several match.
            var statement = Directory.GetFiles(Path.Combine(Path.GetTempPath(), "jalrinex-statements"), "Cust" + tag + "_*.csv").Single();
            // Index 1 skips the header line. The row must start with the invoice number followed
            // by the quoted client name.
            Assert.StartsWith("S" + tag + ",\"Client, " + tag + "\",", File.ReadAllLines(statement)[1]);
            // Mail is read from a fixed /tmp folder, and some file there must contain the
            // customer's email address.
            Assert.Contains(Directory.GetFiles("/tmp/jalrinex-mail"), f => File.ReadAllText(f).Contains(tag + "@example.com"));
        }
    }
}
