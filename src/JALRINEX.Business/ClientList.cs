/*
 * Lists clients by sub-loan with each sub-loan's loan balance, sums sub-loans by loan type, and
 * builds a per-sub-loan interest statement for a date range that can also be exported as a report.
 * Balances come from the Balances derived table, which sums signed loan transactions per sub-loan.
 * InterestSql is a format string whose two placeholders stay empty in this class.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientList
    {
        ResultModel GetClientList(int accountExecutive, int loanType, int clientType);
        IEnumerable<ClientListDataModel> GetClientList();
        IEnumerable<ClientListModel> GetClientFilteredList(int accountExecutive, int loanType, int clientType);
        IEnumerable<ClientListModel> GetSubLoanList();
        IEnumerable<BaseLookup> GetClientType();
        IEnumerable<InterestStatementModel> GetClientInterestStatementList(InterestStatementSearchModel search);
        ReportExportModel ExportClientInterestStatementReport(InterestStatementSearchModel search);
    }

    /// <summary>
    /// Client and sub-loan lists with loan balances from the loan transactions, and the client interest statement.
    /// </summary>
    public class ClientList : IClientList
    {
        /// <summary>
        /// Has one row per sub-loan with any transaction; a sub-loan without one gets a null that
        /// the callers turn into 0.
        /// </summary>
        internal const string Balances = "(SELECT t.SubLoanId, SUM(" + Ledger.Signed + ") AS Balance FROM LoanTransaction t GROUP BY t.SubLoanId)";

        /// <summary>
        /// An account executive or loan type of zero or less switches that filter off, and so does
        /// a client type of 1 or less. The inner join to SubLoan leaves out clients with no
        /// sub-loan.
        /// </summary>
        private const string ListSql = @"SELECT c.Id AS ClientId, c.ClientNo, c.ClientName, s.Id AS SubLoanId, s.SubLoanNo, s.SubLoanName, s.LoanTypeId, COALESCE(lt.Description, lt.Code) AS LoanTypeName,
                c.ClientTypeId, ct.Name AS ClientTypeName, c.AccountExecutiveId, ae.Name AS AccountExecutiveName, s.CreditLimit, COALESCE(b.Balance, 0) AS LoanBalance, s.Status
            FROM Client c JOIN SubLoan s ON s.ClientId = c.Id LEFT JOIN " + Balances + @" b ON b.SubLoanId = s.Id LEFT JOIN LoanType lt ON lt.Id = s.LoanTypeId
                LEFT JOIN ClientType ct ON ct.Id = c.ClientTypeId LEFT JOIN AccountExecutive ae ON ae.Id = c.AccountExecutiveId
            WHERE (@accountExecutive <= 0 OR c.AccountExecutiveId = @accountExecutive) AND (@loanType <= 0 OR s.LoanTypeId = @loanType)
              AND (@clientType <= 1 OR c.ClientTypeId = @clientType) AND (NOT @activeOnly OR s.IsActive)
            ORDER BY c.ClientName, s.SubLoanNo";

        /// <summary>Interest per sub-loan in a period: interest transactions, the minimum interest fee, and the balance at the end.</summary>
        internal const string InterestSql = @"SELECT *, GREATEST(InterestAmount, MinimumInterestFee) AS InterestDue FROM (
            SELECT c.Id AS ClientId, c.ClientName, s.Id AS SubLoanId, s.SubLoanNo, s.SubLoanName, s.InterestRate, s.MinimumInterestFee{0},
                COALESCE((SELECT SUM(" + Ledger.Signed + @") FROM LoanTransaction t WHERE t.SubLoanId = s.Id AND t.TransactionDate <= @ToDate), 0) AS LoanBalance,
                COALESCE((SELECT SUM(t.Amount) FROM LoanTransaction t WHERE t.SubLoanId = s.Id AND NOT t.IsReversed AND t.TransactionType = 'Interest'
                    AND t.TransactionDate BETWEEN @FromDate AND @ToDate), 0) AS InterestAmount
            FROM SubLoan s JOIN Client c ON c.Id = s.ClientId {1}
            WHERE (@ClientId <= 0 OR s.ClientId = @ClientId) AND (@SubLoanId <= 0 OR s.Id = @SubLoanId)) i
            ORDER BY ClientName, SubLoanNo";

        private static List<ClientListModel> List(int accountExecutive, int loanType, int clientType, bool activeOnly)
        {
            // The anonymous object's property names must match the @ names in ListSql.
            return DbHelper.Query<ClientListModel>(ListSql, new { accountExecutive, loanType, clientType, activeOnly });
        }

        public ResultModel GetClientList(int accountExecutive, int loanType, int clientType)
        {
            return new ResultModel { Status = (int)Status.Success, Data = List(accountExecutive, loanType, clientType, false) };
        }

        public IEnumerable<ClientListDataModel> GetClientList()
        {
            // Grouped by loan type id, so the name is taken with MIN; the client count counts
            // distinct clients, and the sub-loan count counts rows.
            return DbHelper.Query<ClientListDataModel>(
                @"SELECT s.LoanTypeId, MIN(COALESCE(lt.Description, lt.Code)) AS LoanTypeName, COUNT(DISTINCT s.ClientId)::int AS ClientCount, COUNT(*)::int AS SubLoanCount, SUM(s.CreditLimit) AS CreditLimit,
                    COALESCE(SUM(b.Balance), 0) AS LoanBalance
                  FROM SubLoan s LEFT JOIN " + Balances + @" b ON b.SubLoanId = s.Id LEFT JOIN LoanType lt ON lt.Id = s.LoanTypeId GROUP BY s.LoanTypeId ORDER BY s.LoanTypeId");
        }

        public IEnumerable<ClientListModel> GetClientFilteredList(int accountExecutive, int loanType, int clientType)
        {
            return List(accountExecutive, loanType, clientType, false);
        }

        public IEnumerable<ClientListModel> GetSubLoanList()
        {
            // Zeros switch every filter off, and activeOnly keeps only active sub-loans, unlike
            // the other two list calls.
            return List(0, 0, 0, true);
        }

        public IEnumerable<BaseLookup> GetClientType()
        {
            return DbHelper.Query<BaseLookup>("SELECT Name AS text, Id::text AS value FROM ClientType ORDER BY Id");
        }

        public IEnumerable<InterestStatementModel> GetClientInterestStatementList(InterestStatementSearchModel search)
        {
            // Both placeholders are filled with empty strings, adding no extra column or join.
            // InterestDue is the greater of the period's unreversed interest and the minimum fee:
            // interest of 120 with a 250 minimum gives 250.
            return DbHelper.Query<InterestStatementModel>(string.Format(InterestSql, "", ""), search);
        }

        public ReportExportModel ExportClientInterestStatementReport(InterestStatementSearchModel search)
        {
            // Names the RDLC report file and dataset to use, with the same rows as the on-screen
            // list; reportType is passed through as given.
            return new ReportExportModel
            {
                FileName = "Client Interest Statement",
                ReportType = search.reportType,
                ReportName = "rptClientInterestStatement.rdlc",
                DataSetName = "dsClientInterestStatement",
                ReportData = GetClientInterestStatementList(search)
            };
        }
    }
}
