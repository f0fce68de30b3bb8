/*
 * Integration tests for the participant endpoints, driven over HTTP through the Api helper and
 * checked partly by direct SQL. The constructor seeds a client, a sub-loan with 1000 funding and
 * 200 interest, a participant, and that participant's 40 percent, 500 share of the sub-loan. Each
 * test then reads or changes that data and asserts figures derived from those numbers. The random
 * tag keeps one test's names and numbers apart from rows left by other tests.
 */
using System;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace JALRINEX.Tests
{
    public class ParticipantsTests
    {
        /// <summary>
        /// Eight hex characters from a new GUID. It becomes the participant number itself and a
        /// suffix on names, so lookups can pick out this test's rows.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly int client, subLoan, participant;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test runs against its own freshly
        /// seeded client, sub-loan and participant.
        /// </summary>
        public ParticipantsTests()
        {
            // The 3 here and the 8 on the next line match the clientType and loanType query values
            // used by the filter checks below.
            client = LoansTests.Client("C" + tag, 3);
            subLoan = LoansTests.SubLoan(client, "S1", 8);
            LoansTests.Transaction(client, subLoan, "Funding", 1000);
            LoansTests.Transaction(client, subLoan, "Interest", 200);
            // ParticipantNo is the bare tag. The ParticipantNoSubLoanName check reads it back, and
            // the duplicate-number check reuses it.
            participant = Api.Scalar<int>("INSERT INTO Participant (ParticipantNo, ParticipantName) VALUES (@tag, 'P' || @tag) RETURNING Id", new { tag });
            Api.Sql("INSERT INTO ParticipantSubLoan (ParticipantId, SubLoanId, ParticipationPercent, Amount) VALUES (@participant, @subLoan, 40, 500)", new { participant, subLoan });
        }

        [Fact]
        public void Participants1_ParticipantSetup()
        {
            var saved = Api.Post("api/ParticipantSetupApi", new { ParticipantNo = "N" + tag, ParticipantName = "New " + tag, Contacts = new[] { new { ContactName = "Ann", Email = "ann@bank.com" } } });
            Assert.Equal(1, (int)saved["Status"]);
            Assert.Equal("Ann", (string)Api.Get("api/ParticipantSetupApi?participantId=" + saved["Id"])["Contacts"].Single()["ContactName"]);
            Assert.Single(Api.Get("api/ParticipantContactApi?participantId=" + saved["Id"]));
            Assert.Contains(Api.Get("api/ParticipantLookup"), l => (string)l["text"] == "New " + tag);
            // The expected 480 is 40 percent of the sub-loan's 1200 (1000 funding plus 200
            // interest), not of the 500 stored amount.
            Assert.Equal(480m, (decimal)Api.Get("api/ParticipantListApi").Single(p => (int)p["ParticipantId"] == participant)["ParticipantBalance"]);
            Assert.Contains(Api.Get("api/ParticipantSubLoanApi"), p => (int)p["ParticipantId"] == participant);
            Assert.Single(Api.Get("api/ParticipantFilterApi?loanType=8&clientType=3"), p => (int)p["ParticipantId"] == participant);
            var status = Api.Get("api/ParticipantStatusApi?participantId=" + participant);
            // The status call is expected to return the stored share amount, 500, unchanged.
            Assert.Equal(500m, (decimal)status["ParticipationAmount"]);
            // 1200 is the sub-loan's funding plus interest, 1000 + 200.
            Assert.Equal(1200m, (decimal)Api.Get("api/ParticipantStatusforClientApi?participantId=" + participant + "&clientId=" + client)["LoanBalance"]);
            Assert.Equal(40m, (decimal)Api.Get("api/ParticipantInfoApi?participantId=" + participant + "&subloanSetUpId=" + subLoan)["ParticipationPercent"]);
        }

        [Fact]
        public void Participants2_ParticipantExports()
        {
            Assert.Contains("P" + tag, LoansTests.File(HttpMethod.Get, "api/ParticipantListExportApi?reportType=PDF"));
            Assert.Contains("P" + tag, LoansTests.File(HttpMethod.Get, "api/ParticipantFilterExportApi?loanType=8&clientType=3&reportType=Excel"));
        }

        [Fact]
        public void Participants3_ParticipantMaintenance()
        {
            Assert.Contains(Api.Get("api/ParticipantMaintenanceLookup?userId=1")["ParticipantLookup"], l => (int)l["value"] == participant);
            Assert.Equal(client, (int)Api.Get("api/ParticipantMaintenanceClientListLookup?participantId=" + participant).Single()["value"]);
            Assert.Single(Api.Get("api/ParticipantMaintenanceSubLoanLookup?participantId=" + participant + "&clientId=" + client)["SubLoanLookup"]);
            Assert.Equal(tag, (string)Api.Get("api/ParticipantNoSubLoanName?clientId=" + client + "&participantId=" + participant + "&subLoanId=" + subLoan)["ParticipantNo"]);
            // Adjustment type 5 with amount 250 is expected to raise the stored share from 500 to
            // 750, which is checked directly in the table below.
            var saved = Api.Post("api/ParticipantMaintenanceApi", new { ParticipantId = participant, ClientId = client, SubLoanId = subLoan, AdjustmentTypeId = 5, Amount = 250, UserId = 1 });
            Assert.Equal(1, (int)saved["Status"]);
            Assert.Equal(750m, Api.Scalar<decimal>("SELECT Amount FROM ParticipantSubLoan WHERE ParticipantId = @participant", new { participant }));
        }

        [Fact]
        public void Participants4_ParticipantInterestStatement()
        {
            var from = DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd");
            var row = Api.Get("api/ParticipantInterestStatementApi?ParticipantId=" + participant + "&FromDate=" + from + "&ToDate=" + DateTime.Today.ToString("yyyy-MM-dd")).Single();
            // 80 is 40 percent of the 200 interest posted in the constructor.
            Assert.Equal(80m, (decimal)row["ParticipantInterest"]);
            // This export takes ToDate as a DateTime while FromDate stays a string. The response
            // body is read as text and searched for the participant name.
            var export = Api.Send(HttpMethod.Post, "api/ParticipantInterestStamentExportApi", new { ParticipantId = participant, FromDate = from, ToDate = DateTime.Today, reportType = "PDF" });
            Assert.Contains("P" + tag, export.Content.ReadAsStringAsync().Result);
            Assert.Single(Api.Get("api/ParticipantListSubloanLookup?ParticipantId=" + participant + "&ClientId=" + client)["Data"]);
        }

        [Fact]
        public void Participants5_AdjustmentAndFeeTypeLookups()
        {
            Assert.Contains(Api.Get("api/ParticipantAdjustmentTypeLookup"), l => (string)l["text"] == "Participant Fee");
            Assert.Contains(Api.Get("api/ParticipantFeeTypeLookup?adjustmentTypeId=6"), l => (string)l["text"] == "Servicing Fee");
        }

        [Fact]
        public void ParticipantRulesRejectBadInput()
        {
            // Reusing the tag as ParticipantNo collides with the participant seeded in the
            // constructor, so the save must return Status 0.
            Assert.Equal(0, (int)Api.Post("api/ParticipantSetupApi", new { ParticipantNo = tag, ParticipantName = "Again" })["Status"]);
            // An empty contact name and a malformed email must both be refused.
            Assert.Equal(0, (int)Api.Put("api/ParticipantSetupApi", new { ContactName = "", Email = "no-mail" })["Status"]);
            // Without FromDate and ToDate, the statement request is expected to return a Status 0
            // object instead of rows.
            Assert.Equal(0, (int)Api.Get("api/ParticipantInterestStatementApi?ParticipantId=" + participant)["Status"]);
            // The participant holds no share of this second sub-loan, so an adjustment against it
            // is expected to fail.
            var other = LoansTests.SubLoan(client, "S2");
            Assert.Equal(0, (int)Api.Post("api/ParticipantMaintenanceApi", new { ParticipantId = participant, ClientId = client, SubLoanId = other, AdjustmentTypeId = 5, Amount = 1, UserId = 1 })["Status"]);
        }
    }
}
