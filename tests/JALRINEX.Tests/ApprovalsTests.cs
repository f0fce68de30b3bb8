using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JALRINEX.Tests
{
    public class ApprovalsTests
    {
        internal static string Name()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        internal static T Q<T>(string sql, object param = null)
        {
            return Api.Scalar<T>(sql, param);
        }

        internal static int Id(string sql, object param = null)
        {
            return Q<int>(sql + " RETURNING Id", param);
        }

        internal static int Client(int phase = 3)
        {
            return Id("INSERT INTO Client (ClientNo, ClientName, ApprovalPhase, Status) VALUES (@N, @N, @Phase, @Status)",
                new { N = Name(), Phase = phase, Status = phase < 3 ? "Pending" : "Active" });
        }

        internal static int SubLoan(int clientId, decimal limit = 1000)
        {
            return Id("INSERT INTO SubLoan (ClientId, SubLoanName, CreditLimit, AdvanceRate) VALUES (@C, @N, @L, 80)", new { C = clientId, N = Name(), L = limit });
        }

        internal static object Approve(bool approve, params int[] ids)
        {
            return new { Ids = ids, UserId = 1, Comment = "ok", IsApprove = approve };
        }

        internal static JToken Row(JToken list, int id, string key = "Id")
        {
            return list.FirstOrDefault(r => (int)r[key] == id);
        }

        internal static string Export(HttpMethod method, string path, object body = null)
        {
            var response = Api.Send(method, path, body);
            Assert.True(response.IsSuccessStatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        private static string Status(string table, int id)
        {
            return Q<string>("SELECT Status FROM " + table + " WHERE Id = @id", new { id });
        }

        [Fact]
        public void Approvals1_ClientApprovalPhaseI()
        {
            int c = Client(0), d = Client(0);
            SubLoan(d);
            Assert.NotNull(Row(Api.Get("api/ApprovalIApi"), c));
            Assert.Contains("dsClientApprovalPhase1", Export(HttpMethod.Get, "api/ApprovalIExportApi?reportType=PDF"));
            Assert.Equal(1, (int)Api.Post("api/ApprovalIApi", Approve(true, c))["Status"]);
            Assert.Equal(1, (int)Api.Post("api/ApprovalIDeleteApi", Approve(true, d))["Status"]);
            Assert.Equal(0, Q<int>("SELECT count(*) FROM SubLoan WHERE ClientId = @d", new { d }));
        }

        [Fact]
        public void Approvals2_ClientApprovalPhaseII()
        {
            var c = Client(1);
            Assert.NotNull(Row(Api.Get("api/ApprovalIIApi"), c));
            Assert.Contains("dsClientApprovalPhaseII", Export(HttpMethod.Get, "api/ApprovalIIExportApi?reportType=Excel"));
            Api.Post("api/ApprovalIIApi", Approve(true, c));
            Assert.NotNull(Row(Api.Get("api/FinalApprovalApi"), c));
        }

        [Fact]
        public void Approvals3_FinalApproval()
        {
            int c = Client(2), d = Client(2);
            SubLoan(d);
            Assert.Contains("FinalApprovalDataSet", Export(HttpMethod.Get, "api/FinalApprovalExportApi?reportType=PDF"));
            Assert.Equal(1, (int)Api.Post("api/FinalApprovalApi", Approve(true, c))["Status"]);
            Assert.Equal("Active", Q<string>("SELECT Status FROM Client WHERE Id = @c", new { c }));
            Api.Post("api/FinalApprovalDeleteApi", Approve(true, d));
            Assert.Equal(0, Q<int>("SELECT count(*) FROM Client WHERE Id = @d", new { d }));
            Assert.Equal(0, (int)Api.Post("api/FinalApprovalDeleteApi", Approve(true, c))["Status"]);
        }

        [Fact]
        public void Approvals4_TermsChange()
        {
            var c = Client();
            var i = Id("INSERT INTO Invoice (ClientId, InvoiceNo, Amount, TermsId) VALUES (@c, 'INV1', 100, 1)", new { c });
            var t = Id("INSERT INTO TermChange (InvoiceId, OldTerms, NewTerms, NewTermsId, NewDueDate) VALUES (@i, 'Net 30', 'Net 60', 2, '2030-01-31')", new { i });
            Assert.Equal("Net 60", (string)Row(Api.Get("api/TermsChangeApi"), t)["NewTerms"]);
            Api.Post("api/TermsChangeApi", Approve(true, t));
            Assert.Equal(2, Q<int>("SELECT TermsId FROM Invoice WHERE Id = @i", new { i }));
        }

        [Fact]
        public void Approvals5_ClientTransfer()
        {
            var c = Client();
            int a = SubLoan(c), b = SubLoan(c);
            var t = Id("INSERT INTO ClientTransfer (ClientId, FromSubLoanId, ToSubLoanId, Amount) VALUES (@c, @a, @b, 250)", new { c, a, b });
            Assert.Equal(250m, (decimal)Row(Api.Get("api/OtherApprovalApi"), t)["Amount"]);
            Api.Post("api/OtherApprovalApi", Approve(true, t));
            Assert.Equal(250m, Q<decimal>("SELECT SUM(Amount) FROM LoanTransaction WHERE SubLoanId = @b", new { b }));
        }

        [Fact]
        public void Approvals6_ParticipantTransfer()
        {
            var s = SubLoan(Client());
            int p = Id("INSERT INTO Participant (ParticipantName) VALUES ('P1')"), q = Id("INSERT INTO Participant (ParticipantName) VALUES ('P2')");
            Api.Sql("INSERT INTO ParticipantSubLoan (ParticipantId, SubLoanId, Amount) VALUES (@p, @s, 1000)", new { p, s });
            var t = Id("INSERT INTO ParticipantTransfer (SubLoanId, FromParticipantId, ToParticipantId, Amount) VALUES (@s, @p, @q, 400)", new { s, p, q });
            var back = Id("INSERT INTO ParticipantTransfer (SubLoanId, FromParticipantId, ToParticipantId, Amount) VALUES (@s, @q, @p, 100)", new { s, p, q });
            Assert.Equal("P2", (string)Row(Api.Get("api/ParticipantTransferApprovalApi"), t)["ToParticipantName"]);
            Api.Post("api/ParticipantTransferApprovalApi", Approve(true, t, back));
            Assert.Equal(700m, Q<decimal>("SELECT Amount FROM ParticipantSubLoan WHERE ParticipantId = @p", new { p }));
            Assert.Equal(300m, Q<decimal>("SELECT Amount FROM ParticipantSubLoan WHERE ParticipantId = @q", new { q }));
        }

        [Fact]
        public void Approvals7_ChargeBack()
        {
            var c = Client();
            const string insert = "INSERT INTO ChargeBack (ClientId, ChargeBackType, WorkFlowRuleId, ReasonCode, Amount) VALUES (@c, 2, 7, 'DM', @a)";
            int a = Id(insert, new { c, a = 10 }), b = Id(insert, new { c, a = 30 });
            var overall = Row(Api.Get("api/ChargeBackApprovalApi?workFlowRuleId=7&chargeBackType=2"), c, "ClientId");
            Assert.Equal(40m, (decimal)overall["TotalAmount"]);
            Assert.Equal(2, (int)overall["ChargeBackCount"]);
            Assert.NotNull(Row(Api.Get("api/ChargeBackSubApprovalApi?workFlowRuleId=7"), b));
            Assert.Equal(2, Api.Get("api/ChargeBackApprovalApi/GetChargeBackTypeList").Count());
            Api.Post("api/ChargeBackApprovalApi", Approve(true, a));
            Api.Post("api/ChargeBackApprovalApi", Approve(false, b));
            Assert.Equal(10m, Q<decimal>("SELECT SUM(Amount) FROM LoanTransaction WHERE ClientId = @c AND TransactionType = 'ChargeBack'", new { c }));
            Assert.Null(Row(Api.Get("api/ChargeBackApprovalApi?workFlowRuleId=7"), c, "ClientId"));
        }

        [Fact]
        public void Approvals8_IneligibleSetAside()
        {
            var c = Client();
            var saved = Api.Post("api/InEligibilitySetAsideApi", new { ClientId = c, Description = "Contra", Amount = 500, UserId = 1 });
            var id = (int)saved["Id"];
            Api.Post("api/InEligibilitySetAsideApi", new { Id = id, ClientId = c, Description = "Contra", Amount = 750, UserId = 1 });
            Assert.Equal(750m, (decimal)Row(Api.Get("api/InEligibilitySetAsideApi?clientId=" + c), id)["Amount"]);
            Assert.Equal(1, (int)Api.Delete("api/InEligibilitySetAsideApi", new { Id = id })["Status"]);
            Assert.Empty(Api.Get("api/InEligibilitySetAsideApi?clientId=" + c));
        }

        [Fact]
        public void Approvals9_NonFactoredCash()
        {
            var c = Client();
            const string insert = "INSERT INTO OnAccountCash (ClientId, Amount, IsNonFactored) VALUES (@c, 90, true)";
            int a = Id(insert, new { c }), b = Id(insert, new { c });
            Assert.Equal(1, (int)Api.Post("api/NonFactoredCashApprovalApi", Approve(true, a))["Status"]);
            Api.Put("api/NonFactoredCashApprovalApi", Approve(true, b));
            Assert.Equal("Approved", Status("OnAccountCash", a));
            Assert.Equal("Deleted", Status("OnAccountCash", b));
            Assert.Equal(0, (int)Api.Post("api/NonFactoredCashApprovalApi", Approve(true, b))["Status"]);
        }
    }
}
