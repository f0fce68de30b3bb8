/*
 * Integration tests for the approval screens. Each test seeds its own rows with SQL and calls the
 * matching API endpoints. It then checks either the API's response or the database state that the
 * approval should leave. Helpers give every seeded row a unique name, so tests do not depend on
 * data from other tests. Approve builds the shared request body of Ids, UserId 1, a comment and
 * the approve or reject flag.
 */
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
            // "T" plus the first 10 hex digits of a new GUID: an 11-character value unlikely to
            // repeat across runs.
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        internal static T Scalar<T>(string sql, object param = null)
        {
            return Api.Scalar<T>(sql, param);
        }

        internal static int Id(string sql, object param = null)
        {
            // Appends " RETURNING Id", so the insert must end with its VALUES list and have no
            // trailing clause.
            return Scalar<int>(sql + " RETURNING Id", param);
        }

        internal static int Client(int phase = 3)
        {
            // Phases 0 to 2 are still in approval and get Status "Pending"; the default phase 3
            // gives an "Active" client. ClientNo and ClientName share the same unique value.
            return Id("INSERT INTO Client (ClientNo, ClientName, ApprovalPhase, Status) VALUES (@Name, @Name, @Phase, @Status)",
                new { Name = Name(), Phase = phase, Status = phase < 3 ? "Pending" : "Active" });
        }

        internal static int SubLoan(int clientId, decimal limit = 1000)
        {
            // The credit limit defaults to 1000 and the advance rate is fixed at 80.
            return Id("INSERT INTO SubLoan (ClientId, SubLoanName, CreditLimit, AdvanceRate) VALUES (@clientId, @name, @limit, 80)", new { clientId, name = Name(), limit });
        }

        internal static object Approve(bool approve, params int[] ids)
        {
            // The same Ids array can carry several rows, as the participant transfer test does.
            return new { Ids = ids, UserId = 1, Comment = "ok", IsApprove = approve };
        }

        internal static JToken Row(JToken list, int id, string key = "Id")
        {
            // Returns null when no row has that id, which Assert.Null relies on. key lets lists
            // keyed by ClientId be searched too.
            return list.FirstOrDefault(r => (int)r[key] == id);
        }

        internal static string Export(HttpMethod method, string path, object body = null)
        {
            var response = Api.Send(method, path, body);
            // Export bodies are read as text so tests can look for the report's dataset name.
            Assert.True(response.IsSuccessStatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        private static string Status(string table, int id)
        {
            // table is concatenated into the SQL, so only fixed table names are passed.
            return Scalar<string>("SELECT Status FROM " + table + " WHERE Id = @id", new { id });
        }

        [Fact]
        public void Approvals1_ClientApprovalPhaseI()
        {
            // Two phase-0 clients: one to approve and one, with a sub-loan, to delete.
            int client = Client(0), deleted = Client(0);
            SubLoan(deleted);
            Assert.NotNull(Row(Api.Get("api/ApprovalIApi"), client));
            Assert.Contains("dsClientApprovalPhase1", Export(HttpMethod.Get, "api/ApprovalIExportApi?reportType=PDF"));
            Assert.Equal(1, (int)Api.Post("api/ApprovalIApi", Approve(true, client))["Status"]);
            Assert.Equal(1, (int)Api.Post("api/ApprovalIDeleteApi", Approve(true, deleted))["Status"]);
            Assert.Equal(0, Scalar<int>("SELECT count(*) FROM SubLoan WHERE ClientId = @deleted", new { deleted }));
        }

        [Fact]
        public void Approvals2_ClientApprovalPhaseII()
        {
            var client = Client(1);
            Assert.NotNull(Row(Api.Get("api/ApprovalIIApi"), client));
            Assert.Contains("dsClientApprovalPhaseII", Export(HttpMethod.Get, "api/ApprovalIIExportApi?reportType=Excel"));
            Api.Post("api/ApprovalIIApi", Approve(true, client));
            // After phase II approval the client appears in the final approval list, showing it
            // moved on a phase.
            Assert.NotNull(Row(Api.Get("api/FinalApprovalApi"), client));
        }

        [Fact]
        public void Approvals3_FinalApproval()
        {
            // Phase-2 clients are the ones waiting for final approval.
            int client = Client(2), deleted = Client(2);
            SubLoan(deleted);
            Assert.Contains("FinalApprovalDataSet", Export(HttpMethod.Get, "api/FinalApprovalExportApi?reportType=PDF"));
            Assert.Equal(1, (int)Api.Post("api/FinalApprovalApi", Approve(true, client))["Status"]);
            Assert.Equal("Active", Scalar<string>("SELECT Status FROM Client WHERE Id = @client", new { client }));
            Api.Post("api/FinalApprovalDeleteApi", Approve(true, deleted));
            Assert.Equal(0, Scalar<int>("SELECT count(*) FROM Client WHERE Id = @deleted", new { deleted }));
            // A client that has passed final approval is refused by the delete endpoint with
            // Status 0.
            Assert.Equal(0, (int)Api.Post("api/FinalApprovalDeleteApi", Approve(true, client))["Status"]);
        }

        [Fact]
        public void Approvals4_TermsChange()
        {
            var client = Client();
            var invoice = Id("INSERT INTO Invoice (ClientId, InvoiceNo, Amount, TermsId) VALUES (@client, 'INV1', 100, 1)", new { client });
            // The change moves the invoice from terms id 1 to 2; approving it must copy NewTermsId
            // onto the invoice.
            var change = Id("INSERT INTO TermChange (InvoiceId, OldTerms, NewTerms, NewTermsId, NewDueDate) VALUES (@invoice, 'Net 30', 'Net 60', 2, '2030-01-31')", new { invoice });
            Assert.Equal("Net 60", (string)Row(Api.Get("api/TermsChangeApi"), change)["NewTerms"]);
            Api.Post("api/TermsChangeApi", Approve(true, change));
            Assert.Equal(2, Scalar<int>("SELECT TermsId FROM Invoice WHERE Id = @invoice", new { invoice }));
        }

        [Fact]
        public void Approvals5_ClientTransfer()
        {
            var client = Client();
            int from = SubLoan(client), to = SubLoan(client);
            // A transfer of 250 between two sub-loans of the same client.
            var transfer = Id("INSERT INTO ClientTransfer (ClientId, FromSubLoanId, ToSubLoanId, Amount) VALUES (@client, @from, @to, 250)", new { client, from, to });
            Assert.Equal(250m, (decimal)Row(Api.Get("api/OtherApprovalApi"), transfer)["Amount"]);
            Api.Post("api/OtherApprovalApi", Approve(true, transfer));
            // Approval books the amount as LoanTransaction rows on the receiving sub-loan.
            Assert.Equal(250m, Scalar<decimal>("SELECT SUM(Amount) FROM LoanTransaction WHERE SubLoanId = @to", new { to }));
        }

        [Fact]
        public void Approvals6_ParticipantTransfer()
        {
            var subLoan = SubLoan(Client());
            // Only the first participant holds a share (1000) in the sub-loan; the second starts
            // with no row.
            int from = Id("INSERT INTO Participant (ParticipantName) VALUES ('P1')"), to = Id("INSERT INTO Participant (ParticipantName) VALUES ('P2')");
            Api.Sql("INSERT INTO ParticipantSubLoan (ParticipantId, SubLoanId, Amount) VALUES (@from, @subLoan, 1000)", new { from, subLoan });
            var transfer = Id("INSERT INTO ParticipantTransfer (SubLoanId, FromParticipantId, ToParticipantId, Amount) VALUES (@subLoan, @from, @to, 400)", new { subLoan, from, to });
            // A return transfer of 100, approved in the same call as the 400 transfer.
            var back = Id("INSERT INTO ParticipantTransfer (SubLoanId, FromParticipantId, ToParticipantId, Amount) VALUES (@subLoan, @to, @from, 100)", new { subLoan, from, to });
            Assert.Equal("P2", (string)Row(Api.Get("api/ParticipantTransferApprovalApi"), transfer)["ToParticipantName"]);
            Api.Post("api/ParticipantTransferApprovalApi", Approve(true, transfer, back));
            // 1000 − 400 + 100 = 700 for the first participant; 400 − 100 = 300 for the second, so
            // approval also creates or fills the second participant's row.
            Assert.Equal(700m, Scalar<decimal>("SELECT Amount FROM ParticipantSubLoan WHERE ParticipantId = @from", new { from }));
            Assert.Equal(300m, Scalar<decimal>("SELECT Amount FROM ParticipantSubLoan WHERE ParticipantId = @to", new { to }));
        }

        [Fact]
        public void Approvals7_ChargeBack()
        {
            var client = Client();
            // Both charge-backs share type 2 and rule 7, so they roll up into one row per client
            // in the overall list.
            const string insert = "INSERT INTO ChargeBack (ClientId, ChargeBackType, WorkFlowRuleId, ReasonCode, Amount) VALUES (@client, 2, 7, 'DM', @amount)";
            int approved = Id(insert, new { client, amount = 10 }), rejected = Id(insert, new { client, amount = 30 });
            var overall = Row(Api.Get("api/ChargeBackApprovalApi?workFlowRuleId=7&chargeBackType=2"), client, "ClientId");
            // The overall row sums 10 + 30 = 40 over the two charge-backs.
            Assert.Equal(40m, (decimal)overall["TotalAmount"]);
            Assert.Equal(2, (int)overall["ChargeBackCount"]);
            Assert.NotNull(Row(Api.Get("api/ChargeBackSubApprovalApi?workFlowRuleId=7"), rejected));
            // The charge-back type list holds exactly two entries.
            Assert.Equal(2, Api.Get("api/ChargeBackApprovalApi/GetChargeBackTypeList").Count());
            Api.Post("api/ChargeBackApprovalApi", Approve(true, approved));
            Api.Post("api/ChargeBackApprovalApi", Approve(false, rejected));
            // Only the approved 10 is booked; the rejected 30 adds no transaction.
            Assert.Equal(10m, Scalar<decimal>("SELECT SUM(Amount) FROM LoanTransaction WHERE ClientId = @client AND TransactionType = 'ChargeBack'", new { client }));
            // Once both are decided, the client leaves the rule-7 list.
            Assert.Null(Row(Api.Get("api/ChargeBackApprovalApi?workFlowRuleId=7"), client, "ClientId"));
        }

        [Fact]
        public void Approvals8_IneligibleSetAside()
        {
            var client = Client();
            var saved = Api.Post("api/InEligibilitySetAsideApi", new { ClientId = client, Description = "Contra", Amount = 500, UserId = 1 });
            var id = (int)saved["Id"];
            // Posting with the existing Id updates the set-aside rather than adding a second one.
            Api.Post("api/InEligibilitySetAsideApi", new { Id = id, ClientId = client, Description = "Contra", Amount = 750, UserId = 1 });
            Assert.Equal(750m, (decimal)Row(Api.Get("api/InEligibilitySetAsideApi?clientId=" + client), id)["Amount"]);
            Assert.Equal(1, (int)Api.Delete("api/InEligibilitySetAsideApi", new { Id = id })["Status"]);
            Assert.Empty(Api.Get("api/InEligibilitySetAsideApi?clientId=" + client));
        }

        [Fact]
        public void Approvals9_NonFactoredCash()
        {
            var client = Client();
            const string insert = "INSERT INTO OnAccountCash (ClientId, Amount, IsNonFactored) VALUES (@client, 90, true)";
            // Two identical non-factored cash rows: one to approve, one to delete.
            int approved = Id(insert, new { client }), deleted = Id(insert, new { client });
            Assert.Equal(1, (int)Api.Post("api/NonFactoredCashApprovalApi", Approve(true, approved))["Status"]);
            // PUT is the delete action; the row stays and gets Status "Deleted".
            Api.Put("api/NonFactoredCashApprovalApi", Approve(true, deleted));
            Assert.Equal("Approved", Status("OnAccountCash", approved));
            Assert.Equal("Deleted", Status("OnAccountCash", deleted));
            // A deleted row can no longer be approved and gets Status 0.
            Assert.Equal(0, (int)Api.Post("api/NonFactoredCashApprovalApi", Approve(true, deleted))["Status"]);
        }
    }
}
