/*
 * Integration tests for the ledger reports, summaries and exports. The constructor seeds one
 * client, customer and sub-loan, plus two invoices and two loan transactions, all through raw SQL.
 * Each test then checks the endpoint figures against those seeded amounts. xUnit builds a new
 * instance for every test, so each test gets its own freshly tagged rows and reversals in one test
 * do not affect another.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JALRINEX.Tests
{
    public class LedgerTests
    {
        /// <summary>
        /// Eight hex characters from a new GUID, built into client numbers, names and invoice
        /// numbers so this instance's rows can be told apart from other data in the database.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly int client;
        private readonly int customer;
        private readonly int subLoan;
        private readonly object filter;

        public LedgerTests()
        {
            client = Api.Scalar<int>("INSERT INTO Client (ClientNo, ClientName) VALUES (@tag, 'Client ' || @tag) RETURNING Id", new { tag });
            customer = Api.Scalar<int>("INSERT INTO Customer (CustomerName) VALUES ('Cust ' || @tag) RETURNING Id", new { tag });
            subLoan = Api.Scalar<int>("INSERT INTO SubLoan (ClientId, SubLoanNo, CreditLimit, AdvanceRate) VALUES (@client, @tag, 100000, 80) RETURNING Id", new { client, tag });
            // There are two invoices: 10000 eligible and 1000 ineligible, for 11000 gross. There
            // are also two transactions: a 5000 Advance two days ago and a 300 Collection
            // yesterday. In date order the running balance ends at 5000 - 300 = 4700, the figure
            // several tests expect.
            Api.Sql(@"INSERT INTO Invoice (ClientId, CustomerId, SubLoanId, InvoiceNo, Amount, IsEligible) VALUES (@client, @customer, @subLoan, 'I' || @tag, 10000, true), (@client, @customer, @subLoan, 'J' || @tag, 1000, false);
                INSERT INTO LoanTransaction (ClientId, SubLoanId, TransactionType, Amount, TransactionDate) VALUES (@client, @subLoan, 'Advance', 5000, current_date - 2), (@client, @subLoan, 'Collection', 300, current_date - 1)", new { client, customer, subLoan, tag });
            // Shared request body, scoped to the seeded client, that is sent unchanged to list,
            // summary and export endpoints.
            filter = new { ClientId = client, reportType = "PDF", Length = 10 };
        }

        /// <summary>
        /// PUTs the shared filter to the named endpoint and returns only its Data property.
        /// </summary>
        private JToken Data(string api) => Api.Put("api/" + api, filter)["Data"];

        /// <summary>
        /// POSTs the given body, or the shared filter when none is given, and fails the test unless
        /// the reply is 200. It returns the raw body as text by blocking on the read.
        /// </summary>
        private string Export(string path, object body = null)
        {
            var response = Api.Send(HttpMethod.Post, "api/" + path, body ?? filter);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void Ledger1_TransactionReport()
        {
            Assert.Contains(Api.Get("api/TransactionReportApi")["Data"]["Extra"], t => (string)t["text"] == "Collection");
            Assert.NotEmpty(Api.Get("api/TransactionReportApi?typeId=" + Api.Scalar<int>("SELECT Id FROM TransactionType WHERE TypeName = 'Fee'"))["Data"]["FeeTypes"]);
            var rows = Api.Put("api/TransactionReportApi", filter)["data"];
            // The last row carries the closing running balance: 5000 advanced minus 300 collected
            // gives 4700.
            Assert.Equal(4700m, (decimal)rows.Last()["Balance"]);
            // Only the 300 Collection counts toward the credit total.
            Assert.Equal(300m, (decimal)Api.Put("api/TransactionExportApi", filter)["TotalCredit"]);
            Assert.Equal(2, Api.Post("api/TransactionReportClientApi", filter)["Data"].Count());
            // Both exports are joined, so the word may appear in either file.
            Assert.Contains("Collection", Export("TransactionExportApi") + Export("ClientTransactionExportApi"));
        }

        [Fact]
        public void Ledger1_ReverseTransactionOnce()
        {
            var id = Api.Scalar<int>("SELECT Id FROM LoanTransaction WHERE ClientId = @client AND TransactionType = 'Collection'", new { client });
            // Status 1 marks a successful reversal of the Collection.
            Assert.Equal(1, (int)Api.Post("api/TransactionReportApi", new { TransactionId = id, UserId = 1 })["Status"]);
            Assert.True(Api.Scalar<bool>("SELECT IsReversed FROM LoanTransaction WHERE Id = @id", new { id }));
            // With the 300 Collection reversed, the balance falls back to the bare 5000 Advance.
            Assert.Equal(5000m, (decimal)Api.Put("api/TransactionReportApi", filter)["data"].Last()["Balance"]);
            // Reversing the same transaction a second time is refused with Status 0.
            Assert.Equal(0, (int)Api.Post("api/TransactionReportApi", new { TransactionId = id, UserId = 1 })["Status"]);
        }

        [Fact]
        public void Ledger2_TransactionSummary()
        {
            Assert.Equal(5000m, (decimal)Data("TransactionSummaryApi").Single(r => (string)r["TransactionType"] == "Advance")["Amount"]);
            Assert.Equal(2, Data("ClientTransactionSummaryApi").Count());
            Assert.Equal(1, (int)Api.Put("api/ClientTransactionReportApi", filter)["Status"]);
            Assert.Contains("Advance", Export("TransactionSummaryApi") + Export("ClientTransactionSummaryApi") + Export("ClientTransactionReportApi"));
        }

        [Fact]
        public void Ledger2_SummaryLeavesOutReversals()
        {
            var id = Api.Scalar<int>("SELECT Id FROM LoanTransaction WHERE ClientId = @client AND TransactionType = 'Collection'", new { client });
            // The reversal result is not checked here; the test only cares that the reversed row
            // drops out of the summary.
            Api.Post("api/TransactionReportApi", new { TransactionId = id, UserId = 1 });
            Assert.DoesNotContain(Data("TransactionSummaryApi"), r => (string)r["TransactionType"] == "Collection");
        }

        [Fact]
        public void Ledger3_LoanLedger()
        {
            Assert.Equal(4700m, (decimal)Api.Put("api/LoanLedgerReportApi", new { SubLoanId = subLoan })["Data"]["Ledger"].Last()["Balance"]);
            Assert.Contains("4700", Export("LoanLedgerExportApi", new { SubLoanId = subLoan, SubLoanNo = tag }));
        }

        [Fact]
        public void Ledger4_AvailabilityReport()
        {
            var row = Data("AvailabilityReportApi").Single();
            Assert.Equal(10000m, (decimal)row["EligibleAR"]);
            // This figure follows 10000 eligible AR times the 80 advance rate, which is 8000, less
            // the 4700 loan balance, giving 3300. The ineligible 1000 invoice is not counted.
            Assert.Equal(3300m, (decimal)row["NetAvailability"]);
            Assert.NotEmpty(Api.Get("api/AvailabilityReportApi")["Data"]["SubLoans"]);
            Assert.Contains("Client " + tag, Export("AvailabilityReportApi"));
        }

        [Fact]
        public void Ledger4_InvoiceWithoutSubLoanAndFunding()
        {
            // Adds a 500 invoice with no SubLoanId and a 100 Funding transaction with no date.
            Api.Sql("INSERT INTO Invoice (ClientId, InvoiceNo, Amount) VALUES (@client, 'K' || @tag, 500); INSERT INTO LoanTransaction (ClientId, SubLoanId, TransactionType, Amount) VALUES (@client, @subLoan, 'Funding', 100)", new { client, subLoan, tag });
            var row = Data("AvailabilityReportApi").Single();
            // The new invoice is still counted: 10000 + 500 = 10500.
            Assert.Equal(10500m, (decimal)row["EligibleAR"]);
            // Funding adds to the 5000 Advance, giving 5100; the Collection is not part of this
            // figure.
            Assert.Equal(5100m, (decimal)row["Advances"]);
        }

        [Fact]
        public void Ledger5_ManagementDashboard()
        {
            Assert.Equal(4700m, (decimal)Data("ManagementDashBoardApi")["Clients"].Single()["LoanBalance"]);
            Assert.Contains("Client " + tag, Export("ManagementDashBoardApi"));
            Assert.Contains("Total", Export("ManagementDashboardSummaryApi"));
        }

        [Fact]
        public void Ledger6_CashTransactionDetail()
        {
            // Only the 300 Collection appears as a cash row; the Advance does not.
            Assert.Equal(300m, (decimal)Data("CashTransactionDetailApi").Single()["Amount"]);
            Assert.Contains("Collection", Export("CashTransactionDetailApi"));
        }

        [Fact]
        public void Ledger7_TermChanges()
        {
            Api.Sql("INSERT INTO TermChange (InvoiceId, Status) SELECT Id, 'Approved' FROM Invoice WHERE InvoiceNo = 'I' || @tag", new { tag });
            Assert.Contains(Api.Get("api/TermsChangeReportApi")["Data"]["Extra"], s => (string)s["value"] == "Approved");
            Assert.Equal("I" + tag, (string)Api.Post("api/TermsChangeReportApi", filter).Single()["InvoiceNo"]);
            Assert.Contains("I" + tag, Export("TermsChangeReportExportApi"));
        }

        [Fact]
        public void Ledger8_NOAReport()
        {
            // Recording an NOADate on the client-customer link is what moves this customer into
            // the NOASent = true list.
            Api.Sql("INSERT INTO ClientCustomer (ClientId, CustomerId, NOADate) VALUES (@client, @customer, current_date)", new { client, customer });
            var list = Api.Put("api/NOAReportApi", new { ClientId = client, NOASent = true, Draw = 3 });
            // The balance covers both invoices, eligible or not: 10000 + 1000 = 11000.
            Assert.Equal(11000m, (decimal)list["data"].Single()["Balance"]);
            Assert.Empty(Api.Put("api/NOAReportApi", new { ClientId = client, NOASent = false })["data"]);
            Assert.Contains("Cust " + tag, Export("NOAReportApi"));
        }

        [Fact]
        public void Ledger9_Verification()
        {
            // One verification row is written per invoice of the client, which gives the two
            // detail rows checked next.
            Api.Sql("INSERT INTO Verification (ClientId, CustomerId, InvoiceId, ContactName) SELECT ClientId, CustomerId, Id, 'Ann' FROM Invoice WHERE ClientId = @client", new { client });
            Assert.Equal(2, Data("VerificationDetailApi").Count());
            Assert.Equal(11000m, (decimal)Data("VerificationReportApi").Single()["VerifiedAmount"]);
            Assert.Contains("Ann", Export("VerificationDetailApi"));
            Assert.Contains("Cust " + tag, Export("VerificationReportApi"));
        }

        [Fact]
        public void Ledger10_ERSReports()
        {
            // Gross AR sums both invoices: 10000 + 1000 = 11000.
            Assert.Equal(11000m, (decimal)Api.Put("api/ERS_C01ReportApi", filter)["data"].Single()["GrossAR"]);
            Assert.Equal(2, Api.Put("api/ERS_T01ReportApi", filter)["ResponseObject"].Count());
            // An Excel export is a zip package and so starts with "PK"; the PDF export starts with
            // "%PDF".
            Assert.StartsWith("PK", Export("ERS_C01ReportApi", new { ClientId = client, reportType = "Excel" }));
            Assert.StartsWith("%PDF", Export("ERS_T01ReportApi"));
        }
    }
}
