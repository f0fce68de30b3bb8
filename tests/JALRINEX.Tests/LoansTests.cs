/*
 * Tests for sub-loan setup, client lists, client status, maintenance adjustments and contingent
 * liabilities. The constructor creates a client of type 3 with one sub-loan "S1" of loan type 9,
 * and tests add transactions, invoices or maintenance posts on top of that. The static helpers
 * Client, SubLoan, Transaction and File are internal so other test classes in the assembly can
 * reuse them.
 */
using System;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace JALRINEX.Tests
{
    public class LoansTests
    {
        /// <summary>
        /// The "C" plus eight hex characters becomes the ClientNo and the ClientName. Loans5 looks
        /// the client up by this number, and Loans7 searches for it in grids.
        /// </summary>
        private readonly string tag = "C" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly int client, subLoan;

        public LoansTests()
        {
            client = Client(tag, 3);
            subLoan = SubLoan(client, "S1", 9);
        }

        /// <summary>
        /// Writes the same name to ClientNo and ClientName and fixes the account executive at 77,
        /// which the list filters in Loans2 match on.
        /// </summary>
        internal static int Client(string name, int clientType = 2)
        {
            return Api.Scalar<int>("INSERT INTO Client (ClientNo, ClientName, ClientTypeId, AccountExecutiveId) VALUES (@name, @name, @clientType, 77) RETURNING Id", new { name, clientType });
        }

        /// <summary>
        /// Every sub-loan gets a 100000 credit limit, a 50 minimum interest fee and the name "Line
        /// " plus its number. SubLoanNumberIsUniquePerClient reads that name back.
        /// </summary>
        internal static int SubLoan(int clientId, string no, int loanType = 1, decimal advanceRate = 80)
        {
            return Api.Scalar<int>(@"INSERT INTO SubLoan (ClientId, SubLoanNo, SubLoanName, LoanTypeId, CreditLimit, AdvanceRate, MinimumInterestFee)
                VALUES (@clientId, @no, 'Line ' || @no, @loanType, 100000, @advanceRate, 50) RETURNING Id", new { clientId, no, loanType, advanceRate });
        }

        /// <summary>
        /// Dates the transaction yesterday, so it falls inside windows that end today, such as the
        /// 30-day range in Loans3.
        /// </summary>
        internal static void Transaction(int clientId, int subLoanId, string type, decimal amount)
        {
            Api.Sql("INSERT INTO LoanTransaction (ClientId, SubLoanId, TransactionType, Amount, TransactionDate) VALUES (@clientId, @subLoanId, @type, @amount, current_date - 1)",
                new { clientId, subLoanId, type, amount });
        }

        /// <summary>
        /// Unlike the Export helpers elsewhere, this returns the body text without checking the
        /// status code.
        /// </summary>
        internal static string File(HttpMethod method, string path, object body = null)
        {
            return Api.Send(method, path, body).Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void Loans1_SubLoanSetup()
        {
            // Creates a second sub-loan "S2" under the constructor's client; its returned Id
            // drives the checks that follow.
            var saved = Api.Post("api/SubLoanSetupApi", new { ClientId = client, SubLoanNo = "S2", SubLoanName = "AR", AdvanceRate = 85 });
            var id = (int)saved["Id"];
            Assert.Equal(85m, (decimal)Api.Get("api/SubLoanSetupApi/" + id)["Data"]["AdvanceRate"]);
            Assert.Contains(Api.Get("api/SubLoanLookupApi?clientId=" + client), l => (string)l["value"] == id.ToString());
            Assert.Contains(Api.Get("api/InterestRateTypeLookup"), l => (string)l["text"] == "Fixed");
            // One settlement-day option for each day 1 to 31.
            Assert.Equal(31, Api.Get("api/SubLoanSetupSettlementTypeApi")["SettlementDayLookup"].Count());
            // A single statement inserts a participant and links it to the new sub-loan through
            // the CTE's returned Id.
            Api.Sql("WITH p AS (INSERT INTO Participant (ParticipantNo, ParticipantName) VALUES ('PX', 'Bank') RETURNING Id) INSERT INTO ParticipantSubLoan (ParticipantId, SubLoanId) SELECT Id, @id FROM p", new { id });
            // The lookup text joins ParticipantNo and SubLoanNo with " - ".
            Assert.Equal("PX - S2", (string)Api.Get("api/ParticipantSubLoanLookup?clientId=" + client).Single()["text"]);
        }

        [Fact]
        public void Loans2_ClientList()
        {
            Transaction(client, subLoan, "Funding", 700);
            // These filter values match the constructor's client: executive 77, loan type 9 and
            // client type 3.
            var list = Api.Get("api/ClientListApi?accountExecutive=77&lType=9&cType=3")["Data"];
            // The balance is the single 700 Funding posted above.
            Assert.Equal(700m, (decimal)list.Single(r => (int)r["ClientId"] == client)["LoanBalance"]);
            // Filtering on client type 2 must leave out this type-3 client.
            Assert.DoesNotContain(Api.Get("api/ClientFilteredListApi?accountExecutive=0&loanType=0&clientType=2"), r => (int)r["ClientId"] == client);
            Assert.Contains(Api.Get("api/ClientSubLoanListApi"), r => (int)r["SubLoanId"] == subLoan);
            Assert.Contains(Api.Put("api/ClientListApi"), l => (string)l["text"] == "Factoring");
            // Covers one PDF and one Excel export with different filters; both bodies are expected
            // to name the list's data set.
            foreach (var query in new[] { "accountExecutive=77&loanType=9&clientType=3&reportType=PDF", "accountExecutive=0&loanType=0&clientType=1&reportType=Excel" })
            {
                Assert.Contains("ClientListDataSet", File(HttpMethod.Post, "api/ClientExportListApi?" + query));
            }
        }

        [Fact]
        public void Loans3_ClientInterestStatement()
        {
            Transaction(client, subLoan, "Interest", 80);
            // The same object supplies the dates for the GET query string and serves as the POST
            // body for the export.
            var query = new { ClientId = client, FromDate = DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd"), ToDate = DateTime.Today.ToString("yyyy-MM-dd"), reportType = "PDF" };
            var row = Api.Get("api/ClientInterestStatementApi?ClientId=" + client + "&FromDate=" + query.FromDate + "&ToDate=" + query.ToDate).Single();
            // The one 80 Interest transaction, dated yesterday, lies inside the 30-day window.
            Assert.Equal(80m, (decimal)row["InterestDue"]);
            var export = File(HttpMethod.Post, "api/ClientInterestStamentExportApi", query);
            Assert.Contains("dsClientInterestStatement", export);
        }

        [Fact]
        public void Loans4_ClientStatus()
        {
            // Three invoices with different ages and balances: A is 10 days old with 1000 open, B
            // is 45 days old with 500 open, and C is 120 days old with 300 open.
            Api.Sql(@"INSERT INTO Invoice (ClientId, SubLoanId, InvoiceNo, InvoiceDate, Amount, PaidAmount) VALUES
                (@client, @subLoan, 'A', current_date - 10, 1000, 0), (@client, @subLoan, 'B', current_date - 45, 600, 100), (@client, @subLoan, 'C', current_date - 120, 300, 0)",
                new { client, subLoan });
            Transaction(client, subLoan, "Funding", 400);
            var ar = Api.Get("api/ClientStatusARApi?clientId=" + client);
            // Only invoice C is past 90 days.
            Assert.Equal(300m, (decimal)ar["Over90"]);
            // The eligible open balance is A 1000 + B 500 = 1500. At the 80 advance rate that
            // gives 1200, less the 400 funded = 800. C is excluded as past 90 days.
            Assert.Equal(800m, (decimal)ar["Availability"]);
            Assert.Equal(400m, (decimal)Api.Get("api/ClientStatusCombinedApi?clientId=" + client)["LoanBalance"]);
            Assert.Single(Api.Get("api/ClientStatusInventoryApi?clientId=" + client + "&loanType=9"));
            // C, the invoice past 90 days, is the only one reported ineligible.
            Assert.Equal("C", (string)Api.Get("api/DetailIneligibleApi?clientId=" + client)["Invoices"].Single()["InvoiceNo"]);
        }

        [Fact]
        public void Loans5_ClientMaintenance()
        {
            // Adjustment type 3 with a fee type must post its 25 as an Adjustment transaction on
            // the sub-loan.
            var saved = Api.Post("api/ClientMaintenanceApi", new { ClientId = client, SubLoanId = subLoan, AdjustmentTypeId = 3, FeeTypeId = 1, Amount = 25, Comment = "audit", UserId = 1 });
            Assert.Equal(1, (int)saved["Status"]);
            Assert.Equal(25m, Api.Scalar<decimal>("SELECT SUM(Amount) FROM LoanTransaction WHERE SubLoanId = @subLoan AND TransactionType = 'Adjustment'", new { subLoan }));
            Assert.Equal("audit", (string)Api.Get("api/ClientMaintenanceApi/" + saved["Id"])["Data"]["Comment"]);
            Assert.Contains(Api.Get("api/ClientMaintenanceLookup?userId=1")["ClientLookup"], l => (int)l["value"] == client);
            // With isMasterLoan=false and with the flag left out, the lookup must return the
            // single constructor sub-loan.
            Assert.Single(Api.Get("api/ClientMaintenanceSubloanLookup?clientId=" + client + "&isMasterLoan=false")["SubLoanLookup"]);
            Assert.Single(Api.Get("api/ClientMaintenanceSubloanLookup?clientId=" + client));
            Assert.Single(Api.Get("api/ClientMaintenanceSubloanLookupbyNo?clientNo=" + tag)["SubLoanLookup"]);
            // Adjustment type 4 records a contingent liability; its maintenance Id is then used to
            // read the liability back.
            var contingent = Api.Post("api/ClientMaintenanceApi", new { ClientId = client, SubLoanId = subLoan, AdjustmentTypeId = 4, LiabilityTypeId = 1, Beneficiary = tag, LiabilityAmount = 300, UserId = 1 });
            var liability = Api.Get("api/ClientMaintenanceContingentApi?maintenanceId=" + contingent["Id"] + "&contingentId=0");
            Assert.Equal(tag, (string)liability["Data"]["Beneficiary"]);
        }

        [Fact]
        public void Loans6_LoanAdjustmentLookups()
        {
            Assert.Contains(Api.Get("api/AdjustmentTypeLookup"), l => (string)l["text"] == "Collateral Adjustment");
            Assert.Contains(Api.Get("api/FeeTypeLookup?adjustmentTypeId=3"), l => (string)l["text"] == "Audit Fee");
            Api.Post("api/ClientMaintenanceApi", new { ClientId = client, SubLoanId = subLoan, AdjustmentTypeId = 1, Amount = 900, EffectiveDate = DateTime.Today.AddDays(-3), UserId = 1 });
            Api.Post("api/ClientMaintenanceApi", new { ClientId = client, SubLoanId = subLoan, AdjustmentTypeId = 1, Amount = 50, UserId = 1 });
            // Two collateral adjustments are posted: 900 with an EffectiveDate three days back,
            // and 50 with no date. The expected 900 shows the undated 50 is not part of the
            // reported figure.
            Assert.Equal(900m, (decimal)Api.Get("api/ClientCollateralAdjustmentApi?ClientId=" + client + "&SubLoanId=" + subLoan));
        }

        [Fact]
        public void Loans7_ContingentLiabilities()
        {
            Assert.Contains(Api.Get("api/ContingentLiabilityApi"), l => (string)l["text"] == "Guarantee");
            // The steps below must run in order. A new liability first waits in the approval
            // queue, then becomes active once approved, then waits again after a close request,
            // and is closed on the second approval.
            Api.Post("api/ClientMaintenanceApi", new { ClientId = client, SubLoanId = subLoan, AdjustmentTypeId = 4, LiabilityTypeId = 1, Beneficiary = tag, ControlNumber = tag, LiabilityAmount = 300, UserId = 1 });
            // Grid body that searches by tag, so only this client's liability shows up in the
            // shared queues.
            var grid = new { Draw = 1, Start = 0, Length = 10, Search = new { Value = tag } };
            var queued = Api.Put("api/ContingentLiabilityApi", grid)["data"].Single();
            var id = (int)queued["Id"];
            Assert.Equal(1, (int)Api.Post("api/ContingentLiabilityApi", new { Ids = new[] { id }, UserId = 1, IsApproved = true })["Status"]);
            // An approved liability leaves the pending queue and counts toward the client's 300
            // contingent total.
            Assert.Empty(Api.Put("api/ContingentLiabilityApi", grid)["data"]);
            Assert.Equal(300m, (decimal)Api.Get("api/ClientStatusCombinedApi?clientId=" + client)["ContingentLiability"]);
            // Requests the close of the approved liability by passing its Id as ContingentId.
            Api.Post("api/ClientMaintenanceApi", new { ClientId = client, SubLoanId = subLoan, AdjustmentTypeId = 4, ContingentId = id, ContingentAction = "Close", UserId = 1 });
            Assert.Equal("Close Initiated", (string)Api.Put("api/ContingentReleaseAndCloseApi", grid)["data"].Single()["Status"]);
            // The same approval endpoint that activated the liability now completes the close.
            Api.Post("api/ContingentLiabilityApi", new { Ids = new[] { id }, UserId = 1, IsApproved = true });
            Assert.Equal("Closed", Api.Scalar<string>("SELECT Status FROM ContingentLiability WHERE Id = @id", new { id }));
            Assert.Contains(tag, File(HttpMethod.Get, "api/ContingentReleaseAndCloseApi?reportType=PDF"));
        }

        [Fact]
        public void ListsShowNamesNotIds()
        {
            var type = Api.Scalar<int>("INSERT INTO LoanType (Code, Description) VALUES (@tag, 'Type ' || @tag) RETURNING Id", new { tag });
            // Adds a new loan type and ineligible code, and points the sub-loan and a new
            // ineligible invoice at them. The lists must then return their descriptions rather
            // than their ids.
            Api.Sql(@"UPDATE SubLoan SET LoanTypeId = @type WHERE Id = @subLoan; WITH x AS (INSERT INTO IneligibleCode (Code, Description) VALUES (@tag, 'Disputed') RETURNING Id)
                INSERT INTO Invoice (ClientId, SubLoanId, InvoiceNo, Amount, IsEligible, IneligibleCodeId) SELECT @client, @subLoan, 'D', 100, false, Id FROM x", new { type, subLoan, client, tag });
            Assert.Equal("Type " + tag, (string)Api.Get("api/ClientSubLoanListApi").Single(r => (int)r["SubLoanId"] == subLoan)["LoanTypeName"]);
            Assert.Equal("Disputed", (string)Api.Get("api/DetailIneligibleApi?clientId=" + client)["Invoices"].Single()["Reason"]);
        }

        [Fact]
        public void SubLoanNumberIsUniquePerClient()
        {
            // "S1" already belongs to this client from the constructor, so the save is refused.
            var saved = Api.Post("api/SubLoanSetupApi", new { ClientId = client, SubLoanNo = "S1", SubLoanName = "Again" });
            Assert.Equal(0, (int)saved["Status"]);
            // The refused save must leave the existing sub-loan's name untouched.
            Assert.Equal("Line S1", Api.Scalar<string>("SELECT SubLoanName FROM SubLoan WHERE Id = @subLoan", new { subLoan }));
        }

        [Fact]
        public void ReleaseNeedsAnActiveContingentLiability()
        {
            // Inserted straight into the table without going through approval, so the liability is
            // not active.
            var pending = Api.Scalar<int>("INSERT INTO ContingentLiability (ClientId, SubLoanId, LiabilityAmount) VALUES (@client, @subLoan, 10) RETURNING Id", new { client, subLoan });
            // A Release request against this liability is refused with Status 0.
            var saved = Api.Post("api/ClientMaintenanceApi", new { ClientId = client, SubLoanId = subLoan, AdjustmentTypeId = 4, ContingentId = pending, ContingentAction = "Release", UserId = 1 });
            Assert.Equal(0, (int)saved["Status"]);
            // Approval of an id offset far from the new one is expected to be refused as well.
            Assert.Equal(0, (int)Api.Post("api/ContingentLiabilityApi", new { Ids = new[] { pending + 100000 }, UserId = 1, IsApproved = true })["Status"]);
        }
    }
}
