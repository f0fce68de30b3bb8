/*
 * Maintains participants with their contacts and reports their shares of sub-loans. RowsSql is the
 * core query: one row per participant and share, with the sub-loan, client, loan type and balance
 * joined in, and the participant's balance derived from the percent. The list, status and info
 * methods filter or aggregate it. Save checks the participant number, then upserts the participant
 * and replaces its contacts in one transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IParticipantSetup
    {
        ResponseModel Save(ParticipantSetupModel model);
        ParticipantModel GetParticipantById(int participantId);
        IEnumerable<ParticipantContactModel> GetParticipantContactList(int participantId);
        IEnumerable<ParticipantListModel> GetParticipantList();
        IEnumerable<ParticipantListModel> GetParticipantSubLoan();
        IEnumerable<ParticipantListModel> GetFilteredParticipantSubLoan(int loanType, int clientType);
        IEnumerable<BaseLookup> GetParticipantLookup();
        ParticipantStatusLiteModel GetParticipantStatus(int participantId);
        ParticipantStatusSetupModel GetParticipantStatusforClient(int participantId, int clientId);
        ParticipantInformationModel GetParticipantInfoById(int participantId, int subloanSetUpId);
        ReportExportModel ExportParticipantListReport(string reportType);
        ReportExportModel ExportParticipantFilteredListReport(int loanType, int clientType, string reportType);
    }

    /// <summary>
    /// Participants, their contacts and their shares of the sub-loans (share of the loan balance at the participation percent).
    /// </summary>
    public class ParticipantSetup : IParticipantSetup
    {
        /// <summary>
        /// The LEFT JOINs keep participants that have no share, as one row with zero amounts.
        /// ParticipantBalance is the balance times the percent, rounded to cents: 200000 at 25
        /// gives 50000.00. The derived table r lets callers filter on the output aliases by
        /// appending their WHERE after it.
        /// </summary>
        internal const string RowsSql = @"SELECT * FROM (SELECT p.Id AS ParticipantId, p.ParticipantNo, p.ParticipantName, p.Status, ps.Id AS ParticipantSubLoanId,
                c.Id AS ClientId, c.ClientName, c.ClientTypeId, s.Id AS SubLoanId, s.SubLoanNo, s.SubLoanName, s.LoanTypeId, COALESCE(lt.Description, lt.Code) AS LoanTypeName, s.CreditLimit,
                COALESCE(ps.ParticipationPercent, 0) AS ParticipationPercent, COALESCE(ps.Amount, 0) AS ParticipationAmount, COALESCE(b.Balance, 0) AS LoanBalance,
                ROUND(COALESCE(b.Balance, 0) * COALESCE(ps.ParticipationPercent, 0) / 100, 2) AS ParticipantBalance
            FROM Participant p LEFT JOIN ParticipantSubLoan ps ON ps.ParticipantId = p.Id LEFT JOIN SubLoan s ON s.Id = ps.SubLoanId
            LEFT JOIN Client c ON c.Id = s.ClientId LEFT JOIN LoanType lt ON lt.Id = s.LoanTypeId LEFT JOIN " + ClientList.Balances + @" b ON b.SubLoanId = s.Id) r ";

        private static List<T> Rows<T>(string where, object param = null)
        {
            // The ordering is fixed here, so every caller gets rows by participant, then client,
            // then sub-loan.
            return DbHelper.Query<T>(RowsSql + where + " ORDER BY ParticipantName, ClientName, SubLoanNo", param);
        }

        public ResponseModel Save(ParticipantSetupModel model)
        {
            // A blank ParticipantNo skips the check; otherwise any other participant already
            // holding the number blocks the save, and the row being edited is excluded by its Id.
            if (!string.IsNullOrEmpty(model.ParticipantNo) && DbHelper.Scalar<bool>("SELECT EXISTS (SELECT 1 FROM Participant WHERE ParticipantNo = @ParticipantNo AND Id <> @Id)", model))
            {
                return new ResponseModel { Id = model.Id, Status = (int)Status.Fail, Message = "Participant number already exists" };
            }
            // Status defaults to "Active", and IsActive is true only for that exact string, so
            // "active" in lower case saves as inactive.
            model.Status = model.Status ?? "Active";
            model.IsActive = model.Status == "Active";
            var id = DbHelper.Transaction((conn, tx) =>
            {
                // Upsert updates when Id is above 0 and inserts otherwise; a returned Id of 0
                // skips the contacts and yields status 0 with "Participant not found".
                var saved = conn.ExecuteScalar<int>(LoanSql.Upsert("Participant", model.Id > 0, "ParticipantNo", "ParticipantName", "Address1", "City", "StateId", "Zip", "Phone", "Email", "Status", "IsActive"), model, tx);
                // A null Contacts leaves the stored contacts untouched; an empty list deletes them
                // all.
                if (saved > 0 && model.Contacts != null)
                {
                    // Contacts are replaced as a whole, so their row Ids change on every save that
                    // sends them.
                    conn.Execute("DELETE FROM ParticipantContact WHERE ParticipantId = @saved", new { saved }, tx);
                    // Needed for a new participant, whose Id exists only after the upsert.
                    model.Contacts.ForEach(c => c.ParticipantId = saved);
                    // Dapper runs the insert once for each contact in the list.
                    conn.Execute("INSERT INTO ParticipantContact (ParticipantId, ContactName, Title, Phone, Email) VALUES (@ParticipantId, @ContactName, @Title, @Phone, @Email)", model.Contacts, tx);
                }
                return saved;
            });
            return new ResponseModel { Id = id, Status = id > 0 ? 1 : 0, Message = id > 0 ? "Participant saved successfully" : "Participant not found" };
        }

        public ParticipantModel GetParticipantById(int participantId)
        {
            var model = DbHelper.Single<ParticipantModel>("SELECT * FROM Participant WHERE Id = @participantId", new { participantId });
            if (model != null)
            {
                // Contacts are loaded only when the participant exists; otherwise null is
                // returned.
                model.Contacts = GetParticipantContactList(participantId).ToList();
            }
            return model;
        }

        public IEnumerable<ParticipantContactModel> GetParticipantContactList(int participantId)
        {
            return DbHelper.Query<ParticipantContactModel>("SELECT * FROM ParticipantContact WHERE ParticipantId = @participantId ORDER BY ContactName", new { participantId });
        }

        public IEnumerable<ParticipantListModel> GetParticipantList()
        {
            // Gives one row per participant, with its balances summed over its shares and 0 for a
            // participant with none; for example, shares of 50000.00 and 12500.00 give 62500.00.
            return DbHelper.Query<ParticipantListModel>(
                @"SELECT ParticipantId, ParticipantNo, ParticipantName, Status, SUM(LoanBalance) AS LoanBalance, SUM(ParticipantBalance) AS ParticipantBalance
                  FROM (" + RowsSql + ") x GROUP BY ParticipantId, ParticipantNo, ParticipantName, Status ORDER BY ParticipantName");
        }

        public IEnumerable<ParticipantListModel> GetParticipantSubLoan()
        {
            // Drops the rows that RowsSql keeps for participants without sub-loans.
            return Rows<ParticipantListModel>("WHERE ParticipantSubLoanId IS NOT NULL");
        }

        public IEnumerable<ParticipantListModel> GetFilteredParticipantSubLoan(int loanType, int clientType)
        {
            // A loanType of 0 or less and a clientType of 1 or less apply no filter.
            return Rows<ParticipantListModel>("WHERE ParticipantSubLoanId IS NOT NULL AND (@loanType <= 0 OR LoanTypeId = @loanType) AND (@clientType <= 1 OR ClientTypeId = @clientType)",
                new { loanType, clientType });
        }

        public IEnumerable<BaseLookup> GetParticipantLookup()
        {
            // Lists only active participants; the Id is sent as text.
            return DbHelper.Query<BaseLookup>("SELECT ParticipantName AS text, Id::text AS value FROM Participant WHERE IsActive ORDER BY ParticipantName");
        }

        public ParticipantStatusLiteModel GetParticipantStatus(int participantId)
        {
            // Counts distinct clients and sub-loans; a participant with no share gets counts of 0,
            // since COUNT skips the NULLs. An unknown Id gives no group row.
            return DbHelper.Single<ParticipantStatusLiteModel>(
                @"SELECT ParticipantId, ParticipantName, Status, COUNT(DISTINCT ClientId)::int AS ClientCount, COUNT(SubLoanId)::int AS SubLoanCount,
                    SUM(ParticipationAmount) AS ParticipationAmount, SUM(ParticipantBalance) AS ParticipantBalance
                  FROM (" + RowsSql + ") x WHERE ParticipantId = @participantId GROUP BY ParticipantId, ParticipantName, Status", new { participantId });
        }

        public ParticipantStatusSetupModel GetParticipantStatusforClient(int participantId, int clientId)
        {
            // Totals are summed in memory over the returned rows; an unknown pair gives an empty
            // list and totals of 0.
            var rows = Rows<ParticipantListModel>("WHERE ParticipantId = @participantId AND ClientId = @clientId", new { participantId, clientId });
            return new ParticipantStatusSetupModel
            {
                ParticipantId = participantId,
                ClientId = clientId,
                SubLoans = rows,
                LoanBalance = rows.Sum(r => r.LoanBalance),
                ParticipantBalance = rows.Sum(r => r.ParticipantBalance)
            };
        }

        public ParticipantInformationModel GetParticipantInfoById(int participantId, int subloanSetUpId)
        {
            // subloanSetUpId is matched against SubLoanId; FirstOrDefault gives null when the
            // participant has no share there.
            return Rows<ParticipantInformationModel>("WHERE ParticipantId = @participantId AND SubLoanId = @subloanSetUpId", new { participantId, subloanSetUpId }).FirstOrDefault();
        }

        /// <summary>
        /// Both exports use the same report and dataset; the full export sends one aggregated row
        /// per participant, and the filtered one sends a row per share.
        /// </summary>
        private static ReportExportModel Export(string reportType, IEnumerable<ParticipantListModel> rows)
        {
            return new ReportExportModel
            {
                FileName = "Participant List",
                ReportType = reportType,
                ReportName = "rptParticipantList.rdlc",
                DataSetName = "dsParticipantList",
                ReportData = rows
            };
        }

        public ReportExportModel ExportParticipantListReport(string reportType)
        {
            return Export(reportType, GetParticipantList());
        }

        public ReportExportModel ExportParticipantFilteredListReport(int loanType, int clientType, string reportType)
        {
            return Export(reportType, GetFilteredParticipantSubLoan(loanType, clientType));
        }
    }
}
