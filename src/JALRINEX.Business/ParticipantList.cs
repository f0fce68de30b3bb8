/*
 * Builds the participant interest statement by extending the shared interest query from ClientList
 * with participant columns and joins. It then computes each participant's share of the interest,
 * and the same rows feed a report export.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IParticipantList
    {
        IEnumerable<ParticipantInterestStatementModel> GetParticipantInterestStatementList(ParticipantInterestStatementSearchModel search);
        ReportExportModel ExportParticipantInterestStatementReport(ParticipantInterestStatementSearchModel search);
        ResultModel GetSubLoanForParticipant(int participantId, int clientId);
    }

    /// <summary>
    /// Participant interest statement: each participant's share of the interest due on the sub-loans it participates in.
    /// </summary>
    public class ParticipantList : IParticipantList
    {
        public IEnumerable<ParticipantInterestStatementModel> GetParticipantInterestStatementList(ParticipantInterestStatementSearchModel search)
        {
            // The first format argument adds participant columns and the second joins each
            // sub-loan to its participants. A ParticipantId of 0 or less keeps every participant,
            // and a sub-loan with two participants yields two rows.
            var sql = string.Format(ClientList.InterestSql, ", p.Id AS ParticipantId, p.ParticipantName, ps.ParticipationPercent",
                "JOIN ParticipantSubLoan ps ON ps.SubLoanId = s.Id JOIN Participant p ON p.Id = ps.ParticipantId AND (@ParticipantId <= 0 OR p.Id = @ParticipantId)");
            // The share is InterestDue times the percent, rounded to cents: 1250.00 at 40 gives
            // 500.00. The search model supplies every SQL parameter.
            return DbHelper.Query<ParticipantInterestStatementModel>(
                "SELECT *, ROUND(InterestDue * ParticipationPercent / 100, 2) AS ParticipantInterest FROM (" + sql + ") x ORDER BY ParticipantName, ClientName, SubLoanNo", search);
        }

        public ReportExportModel ExportParticipantInterestStatementReport(ParticipantInterestStatementSearchModel search)
        {
            return new ReportExportModel
            {
                FileName = "Participant Interest Statement",
                ReportType = search.reportType,
                ReportName = "rptParticipantInterestStatement.rdlc",
                DataSetName = "dsParticipantInterestStatement",
                ReportData = GetParticipantInterestStatementList(search)
            };
        }

        public ResultModel GetSubLoanForParticipant(int participantId, int clientId)
        {
            // Reuses ParticipantMaintenance.SubLoans; a clientId of 0 or less lists sub-loans of
            // all clients.
            return new ResultModel { Status = (int)Status.Success, Data = ParticipantMaintenance.SubLoans(participantId, clientId) };
        }
    }
}
