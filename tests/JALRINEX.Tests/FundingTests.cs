/*
 * Tests client and participant funding approval, funding history, on-account and unapplied cash
 * and cash invoice lookup through the HTTP API. Shared helpers such as Client, SubLoan, Scalar,
 * Row, Name and Export come in from ApprovalsTests through using static, and the local Fund and
 * ParticipantFund seed a funding row at a chosen Status. Client fundings are taken through
 * ApprovalI and then ApprovalII, and the last test checks that stage II refuses a funding that
 * skipped stage I.
 */
using System.Linq;
using System.Net.Http;
using Xunit;
using static JALRINEX.Tests.ApprovalsTests;

namespace JALRINEX.Tests
{
    public class FundingTests
    {
        /// <summary>
        /// One paging body is reused for every grid POST; tests look for their own funding id in
        /// the returned data rather than relying on its position.
        /// </summary>
        private static readonly object Grid = new { Draw = 1, Start = 0, Length = 0 };

        /// <summary>
        /// Creates a new client and sub-loan plus a ClientFunding of Amount 100 and FeeAmount 25 at
        /// the given Status, returning the client and sub-loan ids through out parameters; the 100
        /// + 25 = 125 total underlies the approval and availability checks.
        /// </summary>
        private static int Fund(string status, out int client, out int subLoan)
        {
            client = Client();
            subLoan = SubLoan(client);
            return Id("INSERT INTO ClientFunding (ClientId, SubLoanId, FeeTypeId, Amount, FeeAmount, Status) VALUES (@client, @subLoan, 1, 100, 25, @status)", new { client, subLoan, status });
        }

        /// <summary>
        /// The participation amount is seeded at 300 only for "Funded", otherwise 0. A Pending
        /// funding starts at 0 and approval should raise it to 300, while deleting a Funded one
        /// should drop it to 0.
        /// </summary>
        private static int ParticipantFund(string status, out int participant)
        {
            var subLoan = SubLoan(Client());
            participant = Id("INSERT INTO Participant (ParticipantName) VALUES ('P')");
            Api.Sql("INSERT INTO ParticipantSubLoan (ParticipantId, SubLoanId, Amount) VALUES (@participant, @subLoan, @amount)", new { participant, subLoan, amount = status == "Funded" ? 300 : 0 });
            return Id("INSERT INTO ParticipantFunding (ParticipantId, SubLoanId, PaymentTypeId, Amount, Status) VALUES (@participant, @subLoan, 1, 300, @status)", new { participant, subLoan, status });
        }

        /// <summary>
        /// Each participant here owns exactly one ParticipantSubLoan row, so this scalar is
        /// unambiguous.
        /// </summary>
        private static decimal Participation(int participant)
        {
            return Scalar<decimal>("SELECT Amount FROM ParticipantSubLoan WHERE ParticipantId = @participant", new { participant });
        }

        [Fact]
        public void Funding1_FundingApprovalOverview()
        {
            var funding = Fund("Pending", out _, out _);
            Assert.NotNull(Row(Api.Get("api/FundingApprovalApi")["ClientFundingApprovalI"], funding));
            Assert.Equal(1, (int)Api.Post("api/FundingApprovalApi", new { Id = funding })["Status"]);
        }

        [Fact]
        public void Funding2_ClientFundingApproval()
        {
            var funding = Fund("Pending", out var client, out _);
            Assert.NotNull(Row(Api.Post("api/FundingApprovalIApi", Grid)["data"], funding));
            Assert.Equal(25m, (decimal)Row(Api.Get("api/ClientFundingApprovalI"), funding)["FeeAmount"]);
            Api.Post("api/ClientFundingApprovalI", new { Ids = new[] { funding }, UserId = 1 });
            Assert.NotNull(Row(Api.Post("api/FundingApprovalIIApi", Grid)["data"], funding));
            Assert.Equal(1, (int)Api.Post("api/ClientFundingApprovalII", new[] { new { Id = funding, UserId = 1 } })["Status"]);
            Assert.Equal(125m, Scalar<decimal>("SELECT SUM(Amount) FROM LoanTransaction WHERE ClientId = @client", new { client }));
        }

        [Fact]
        public void Funding3_ClientFundingHistory()
        {
            var funding = Fund("ApprovedI", out var client, out var subLoan);
            Api.Sql("INSERT INTO Invoice (ClientId, SubLoanId, InvoiceNo, Amount) VALUES (@client, @subLoan, 'A', 1000)", new { client, subLoan });
            // With one 1000 invoice, 675 is available while the ApprovedI funding is open and 800
            // after it is funded and deleted; the 125 gap is the funding's 100 plus its 25 fee.
            Assert.Equal(675m, (decimal)Api.Get($"api/ClientSubloanAvailableApi?clientId={client}&subloanSetupId={subLoan}"));
            Api.Post("api/ClientFundingApprovalII", new[] { new { Id = funding, UserId = 1 } });
            var history = Api.Get("api/ClientFundingHistoryApi?ClientId=" + client);
            Assert.Equal("Funded", (string)history["data"][0]["Status"]);
            Assert.Equal(1, (int)Api.Post("api/ClientFundingDeleteApi", new { Id = funding, UserId = 1 })["Status"]);
            Assert.Equal(800m, (decimal)Api.Get($"api/ClientSubloanAvailableApi?clientId={client}&subloanSetupId={subLoan}"));
            // StatusLookup is expected to hold 4 statuses, and the sub-loan lookup lists the new
            // sub-loan first, with value as a string.
            Assert.Equal(4, Api.Get("api/FundingHistoryLookup")["StatusLookup"].Count());
            Assert.Equal(subLoan.ToString(), (string)Api.Get("api/ClientFundingLookup?clientId=" + client)["Data"]["SubLoanLookup"][0]["value"]);
            Assert.Equal(Scalar<string>("SELECT SubLoanName FROM SubLoan WHERE Id = @subLoan", new { subLoan }), (string)Api.Get("api/ClientFundingSubLoanName?typeId=" + subLoan));
        }

        [Fact]
        public void Funding4_ParticipantFundingApproval()
        {
            var funding = ParticipantFund("Pending", out var participant);
            Assert.NotNull(Row(Api.Post("api/ParticipantFundingApprovalIApi", Grid)["data"], funding));
            Assert.NotNull(Row(Api.Get("api/ParticipantFundingApprovalI"), funding));
            // Participants follow the same two-grid flow; after stage II the participation, seeded
            // at 0, should read the funding's 300.
            Api.Post("api/ParticipantFundingApprovalI", new { Ids = new[] { funding }, UserId = 1 });
            Assert.NotNull(Row(Api.Post("api/ParticipantFundingApprovalIIApi", Grid)["data"], funding));
            Api.Post("api/ParticipantFundingApprovalII", new[] { new { Id = funding, UserId = 1 } });
            Assert.Equal(300m, Participation(participant));
        }

        [Fact]
        public void Funding5_ParticipantFundingHistory()
        {
            var funding = ParticipantFund("Funded", out var participant);
            // PaymentTypeId 1 from the fixture is expected to display as Wire.
            Assert.Equal("Wire", (string)Api.Get("api/ParticipantFundingHistoryApi?ParticipantId=" + participant)["data"][0]["PaymentType"]);
            Api.Post("api/ParticipantFundingDeleteApi", new { Id = funding, UserId = 1 });
            Assert.Equal(0m, Participation(participant));
            Assert.Equal(3, Api.Get("api/ParticipantFundingLookup").Count());
            Assert.Equal(3, Api.Put("api/ParticipantFundingLookup").Count());
        }

        [Fact]
        public void Funding6_OnAccountCash()
        {
            var client = Client();
            const string insert = "INSERT INTO OnAccountCash (ClientId, CheckNo, Amount) VALUES (@client, @checkNo, 70)";
            // Two 70 checks with distinct numbers are created: one is approved and the other is
            // sent to the PUT endpoint. Afterwards the client's list is expected to hold only the
            // approved one.
            int approved = Id(insert, new { client, checkNo = Name() }), deleted = Id(insert, new { client, checkNo = Name() });
            var check = Scalar<string>("SELECT CheckNo FROM OnAccountCash WHERE Id = @approved", new { approved });
            Assert.NotNull(Row(Api.Get("api/OnAccountCashApprovalApi")["OnAccountCashApproval"], approved));
            Assert.Contains(check, Export(HttpMethod.Get, "api/OnAccountCashApprovalExportApi?reportType=PDF"));
            Api.Post("api/OnAccountCashApprovalApi/ApproveNonFactoredCash", new { Ids = new[] { approved }, UserId = 1 });
            Api.Put("api/OnAccountCashApprovalApi", new { Ids = new[] { deleted }, UserId = 1 });
            var filter = new { ClientId = client, reportType = "PDF" };
            Assert.Equal(approved, (int)Api.Post("api/OnAccountCashApprovalApi/GetOnAccountCashList", filter).Single()["Id"]);
            Assert.Contains(check, Export(HttpMethod.Post, "api/OnAccountCashApprovalExportApi", filter));
            Assert.Contains(check, Export(HttpMethod.Post, "api/OnAccountCashClientExportApi", filter));
        }

        [Fact]
        public void Funding7_UnappliedCash()
        {
            var client = Client();
            // Both rows are 100 and Approved, with 40 and 100 applied. The fully applied row drops
            // out and the other reports 100 - 40 = 60 unapplied.
            const string insert = "INSERT INTO OnAccountCash (ClientId, CheckNo, Amount, AppliedAmount, Status) VALUES (@client, 'X', 100, @applied, 'Approved')";
            Api.Sql(insert, new { client, applied = 40 });
            Api.Sql(insert, new { client, applied = 100 });
            Assert.Equal(60m, (decimal)Api.Put("api/UnappliedCashReportApi", new { ClientId = client }).Single()["UnappliedAmount"]);
            Assert.Contains("All Customers", Export(HttpMethod.Post, "api/UnappliedCashReportApi", new { ClientId = client, ReportType = "PDF" }));
            Assert.Contains(Scalar<string>("SELECT ClientName FROM Client WHERE Id = @client", new { client }), Export(HttpMethod.Post, $"api/UnappliedCashExportApi?clientId={client}&ReportType=PDF"));
        }

        [Fact]
        public void Funding8_ClientCashApplication()
        {
            var client = Client();
            var customer = Id("INSERT INTO Customer (CustomerName) VALUES ('Buyer')");
            Api.Sql("INSERT INTO ClientCustomer (ClientId, CustomerId) VALUES (@client, @customer)", new { client, customer });
            // AB1 has 100 - 30 = 70 open, AB2 is fully paid and ZZ1 does not start with AB.
            // Searching invoiceNo=AB is therefore expected to return only AB1 with a Balance of
            // 70.
            Api.Sql("INSERT INTO Invoice (ClientId, CustomerId, InvoiceNo, Amount, PaidAmount) VALUES (@client, @customer, 'AB1', 100, 30), (@client, @customer, 'AB2', 50, 50), (@client, @customer, 'ZZ1', 10, 0)", new { client, customer });
            Assert.Contains(Api.Get("api/ClientCashLookup")["ClientLookup"], x => (int)x["value"] == client);
            Assert.Equal(customer.ToString(), (string)Api.Get("api/ClientCashCustomerLookup?clientId=" + client)["CustomerLookup"].Single()["value"]);
            var invoice = Api.Get($"api/ClientCashInvoiceApi?clientId={client}&customerId={customer}&invoiceNo=AB").Single();
            Assert.Equal(70m, (decimal)invoice["Balance"]);
        }

        [Fact]
        public void FundingApprovalIIOnlyFundsApprovedI()
        {
            var funding = Fund("Pending", out var client, out _);
            // Sending a Pending funding straight to stage II must be refused and must post no loan
            // transactions.
            Assert.Equal(0, (int)Api.Post("api/ClientFundingApprovalII", new[] { new { Id = funding, UserId = 1 } })["Status"]);
            Assert.Equal(0, Scalar<int>("SELECT count(*) FROM LoanTransaction WHERE ClientId = @client", new { client }));
        }
    }
}
