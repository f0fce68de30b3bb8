using System.Linq;
using System.Net.Http;
using Xunit;
using static JALRINEX.Tests.ApprovalsTests;

namespace JALRINEX.Tests
{
    public class FundingTests
    {
        private static readonly object Grid = new { Draw = 1, Start = 0, Length = 0 };

        private static int Fund(string status, out int client, out int subLoan)
        {
            client = Client();
            subLoan = SubLoan(client);
            return Id("INSERT INTO ClientFunding (ClientId, SubLoanId, FeeTypeId, Amount, FeeAmount, Status) VALUES (@client, @subLoan, 1, 100, 25, @status)", new { client, subLoan, status });
        }

        private static int ParticipantFund(string status, out int participant)
        {
            var s = SubLoan(Client());
            participant = Id("INSERT INTO Participant (ParticipantName) VALUES ('P')");
            Api.Sql("INSERT INTO ParticipantSubLoan (ParticipantId, SubLoanId, Amount) VALUES (@participant, @s, @a)", new { participant, s, a = status == "Funded" ? 300 : 0 });
            return Id("INSERT INTO ParticipantFunding (ParticipantId, SubLoanId, PaymentTypeId, Amount, Status) VALUES (@participant, @s, 1, 300, @status)", new { participant, s, status });
        }

        private static decimal Participation(int participant)
        {
            return Q<decimal>("SELECT Amount FROM ParticipantSubLoan WHERE ParticipantId = @participant", new { participant });
        }

        [Fact]
        public void Funding1_FundingApprovalOverview()
        {
            var f = Fund("Pending", out _, out _);
            Assert.NotNull(Row(Api.Get("api/FundingApprovalApi")["ClientFundingApprovalI"], f));
            Assert.Equal(1, (int)Api.Post("api/FundingApprovalApi", new { Id = f })["Status"]);
        }

        [Fact]
        public void Funding2_ClientFundingApproval()
        {
            var f = Fund("Pending", out var c, out _);
            Assert.NotNull(Row(Api.Post("api/FundingApprovalIApi", Grid)["data"], f));
            Assert.Equal(25m, (decimal)Row(Api.Get("api/ClientFundingApprovalI"), f)["FeeAmount"]);
            Api.Post("api/ClientFundingApprovalI", new { Ids = new[] { f }, UserId = 1 });
            Assert.NotNull(Row(Api.Post("api/FundingApprovalIIApi", Grid)["data"], f));
            Assert.Equal(1, (int)Api.Post("api/ClientFundingApprovalII", new[] { new { Id = f, UserId = 1 } })["Status"]);
            Assert.Equal(125m, Q<decimal>("SELECT SUM(Amount) FROM LoanTransaction WHERE ClientId = @c", new { c }));
        }

        [Fact]
        public void Funding3_ClientFundingHistory()
        {
            var f = Fund("ApprovedI", out var c, out var s);
            Api.Sql("INSERT INTO Invoice (ClientId, SubLoanId, InvoiceNo, Amount) VALUES (@c, @s, 'A', 1000)", new { c, s });
            Assert.Equal(675m, (decimal)Api.Get($"api/ClientSubloanAvailableApi?clientId={c}&subloanSetupId={s}"));
            Api.Post("api/ClientFundingApprovalII", new[] { new { Id = f, UserId = 1 } });
            var history = Api.Get("api/ClientFundingHistoryApi?ClientId=" + c);
            Assert.Equal("Funded", (string)history["data"][0]["Status"]);
            Assert.Equal(1, (int)Api.Post("api/ClientFundingDeleteApi", new { Id = f, UserId = 1 })["Status"]);
            Assert.Equal(800m, (decimal)Api.Get($"api/ClientSubloanAvailableApi?clientId={c}&subloanSetupId={s}"));
            Assert.Equal(4, Api.Get("api/FundingHistoryLookup")["StatusLookup"].Count());
            Assert.Equal(s.ToString(), (string)Api.Get("api/ClientFundingLookup?clientId=" + c)["Data"]["SubLoanLookup"][0]["value"]);
            Assert.Equal(Q<string>("SELECT SubLoanName FROM SubLoan WHERE Id = @s", new { s }), (string)Api.Get("api/ClientFundingSubLoanName?typeId=" + s));
        }

        [Fact]
        public void Funding4_ParticipantFundingApproval()
        {
            var f = ParticipantFund("Pending", out var p);
            Assert.NotNull(Row(Api.Post("api/ParticipantFundingApprovalIApi", Grid)["data"], f));
            Assert.NotNull(Row(Api.Get("api/ParticipantFundingApprovalI"), f));
            Api.Post("api/ParticipantFundingApprovalI", new { Ids = new[] { f }, UserId = 1 });
            Assert.NotNull(Row(Api.Post("api/ParticipantFundingApprovalIIApi", Grid)["data"], f));
            Api.Post("api/ParticipantFundingApprovalII", new[] { new { Id = f, UserId = 1 } });
            Assert.Equal(300m, Participation(p));
        }

        [Fact]
        public void Funding5_ParticipantFundingHistory()
        {
            var f = ParticipantFund("Funded", out var p);
            Assert.Equal("Wire", (string)Api.Get("api/ParticipantFundingHistoryApi?ParticipantId=" + p)["data"][0]["PaymentType"]);
            Api.Post("api/ParticipantFundingDeleteApi", new { Id = f, UserId = 1 });
            Assert.Equal(0m, Participation(p));
            Assert.Equal(3, Api.Get("api/ParticipantFundingLookup").Count());
            Assert.Equal(3, Api.Put("api/ParticipantFundingLookup").Count());
        }

        [Fact]
        public void Funding6_OnAccountCash()
        {
            var c = Client();
            const string insert = "INSERT INTO OnAccountCash (ClientId, CheckNo, Amount) VALUES (@c, @n, 70)";
            int a = Id(insert, new { c, n = Name() }), b = Id(insert, new { c, n = Name() });
            var check = Q<string>("SELECT CheckNo FROM OnAccountCash WHERE Id = @a", new { a });
            Assert.NotNull(Row(Api.Get("api/OnAccountCashApprovalApi")["OnAccountCashApproval"], a));
            Assert.Contains(check, Export(HttpMethod.Get, "api/OnAccountCashApprovalExportApi?reportType=PDF"));
            Api.Post("api/OnAccountCashApprovalApi/ApproveNonFactoredCash", new { Ids = new[] { a }, UserId = 1 });
            Api.Put("api/OnAccountCashApprovalApi", new { Ids = new[] { b }, UserId = 1 });
            var filter = new { ClientId = c, reportType = "PDF" };
            Assert.Equal(a, (int)Api.Post("api/OnAccountCashApprovalApi/GetOnAccountCashList", filter).Single()["Id"]);
            Assert.Contains(check, Export(HttpMethod.Post, "api/OnAccountCashApprovalExportApi", filter));
            Assert.Contains(check, Export(HttpMethod.Post, "api/OnAccountCashClientExportApi", filter));
        }

        [Fact]
        public void Funding7_UnappliedCash()
        {
            var c = Client();
            const string insert = "INSERT INTO OnAccountCash (ClientId, CheckNo, Amount, AppliedAmount, Status) VALUES (@c, 'X', 100, @a, 'Approved')";
            Api.Sql(insert, new { c, a = 40 });
            Api.Sql(insert, new { c, a = 100 });
            Assert.Equal(60m, (decimal)Api.Put("api/UnappliedCashReportApi", new { ClientId = c }).Single()["UnappliedAmount"]);
            Assert.Contains("All Customers", Export(HttpMethod.Post, "api/UnappliedCashReportApi", new { ClientId = c, ReportType = "PDF" }));
            Assert.Contains(Q<string>("SELECT ClientName FROM Client WHERE Id = @c", new { c }), Export(HttpMethod.Post, $"api/UnappliedCashExportApi?clientId={c}&ReportType=PDF"));
        }

        [Fact]
        public void Funding8_ClientCashApplication()
        {
            var c = Client();
            var cu = Id("INSERT INTO Customer (CustomerName) VALUES ('Buyer')");
            Api.Sql("INSERT INTO ClientCustomer (ClientId, CustomerId) VALUES (@c, @cu)", new { c, cu });
            Api.Sql("INSERT INTO Invoice (ClientId, CustomerId, InvoiceNo, Amount, PaidAmount) VALUES (@c, @cu, 'AB1', 100, 30), (@c, @cu, 'AB2', 50, 50), (@c, @cu, 'ZZ1', 10, 0)", new { c, cu });
            Assert.Contains(Api.Get("api/ClientCashLookup")["ClientLookup"], x => (int)x["value"] == c);
            Assert.Equal(cu.ToString(), (string)Api.Get("api/ClientCashCustomerLookup?clientId=" + c)["CustomerLookup"].Single()["value"]);
            var invoice = Api.Get($"api/ClientCashInvoiceApi?clientId={c}&customerId={cu}&invoiceNo=AB").Single();
            Assert.Equal(70m, (decimal)invoice["Balance"]);
        }

        [Fact]
        public void FundingApprovalIIOnlyFundsApprovedI()
        {
            var f = Fund("Pending", out var c, out _);
            Assert.Equal(0, (int)Api.Post("api/ClientFundingApprovalII", new[] { new { Id = f, UserId = 1 } })["Status"]);
            Assert.Equal(0, Q<int>("SELECT count(*) FROM LoanTransaction WHERE ClientId = @c", new { c }));
        }
    }
}
