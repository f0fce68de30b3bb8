/*
 * Computes a client's receivable and loan position in one place. OpenInvoices defines the
 * factored, unpaid invoices with their age and ineligibility reason. SubLoanSql rolls these up per
 * sub-loan, adds collateral adjustments and loan balances, and derives availability from them. The
 * AR and combined views call GetClientStatusbyType for every loan type and total its sub-loan
 * rows. The ineligible detail lists the flagged invoices directly. Every query binds @clientId,
 * which OpenInvoices needs wherever it is embedded.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientStatus
    {
        ClientStatusARModel GetARClientStatus(int clientId);
        ClientStatusCombinedModel GetCompainedClientStatus(int clientId);
        IEnumerable<ClientStatusInventoryModel> GetClientStatusbyType(int clientId, int loanType);
        DetailIneligibleModel GetDetailIneligible(int clientId);
    }

    /// <summary>
    /// Client status: collateral from open invoices and collateral adjustments, ineligibles (marked or over 90 days),
    /// loan balances from transactions and availability at each sub-loan's advance rate within its credit limit.
    /// </summary>
    public class ClientStatus : IClientStatus
    {
        /// <summary>
        /// Age is the number of days since the invoice date. Reason is the ineligible code's
        /// description, or Marked ineligible, when the invoice is flagged; otherwise it is Over 90
        /// days past 90 days, else null. A flagged invoice therefore never shows the age reason.
        /// Only factored invoices with a balance are kept; for example, 1000 billed with 250 paid
        /// gives Balance 750.
        /// </summary>
        private const string OpenInvoices = @"SELECT i.*, i.Amount - i.PaidAmount AS Balance, current_date - i.InvoiceDate AS DaysOld,
                CASE WHEN NOT i.IsEligible THEN COALESCE((SELECT Description FROM IneligibleCode WHERE Id = i.IneligibleCodeId), 'Marked ineligible') WHEN current_date - i.InvoiceDate > 90 THEN 'Over 90 days' END AS Reason
            FROM Invoice i WHERE i.ClientId = @clientId AND i.IsFactored AND i.Amount > i.PaidAmount";

        /// <summary>
        /// Example: collateral of 100,000 plus 0 in adjustments, less 10,000 ineligible, at an 80
        /// advance rate gives Gross 72,000. A 50,000 credit limit caps that at 50,000, and a 30,000
        /// loan balance leaves Availability 20,000. With a credit limit of 0 or less there is no
        /// cap, giving 42,000. A balance above the capped gross gives a negative availability. A
        /// loanType of 0 or less selects every type, and missing invoice, adjustment or balance
        /// rows count as 0.
        /// </summary>
        private const string SubLoanSql = @"SELECT *, ROUND(CASE WHEN CreditLimit > 0 THEN LEAST(CreditLimit, Gross) ELSE Gross END - LoanBalance, 2) AS Availability FROM (
            SELECT s.Id AS SubLoanId, s.SubLoanNo, s.SubLoanName, s.LoanTypeId, COALESCE(lt.Description, lt.Code) AS LoanTypeName, s.CreditLimit, s.AdvanceRate,
                COALESCE(i.Collateral, 0) + COALESCE(a.Amount, 0) AS Collateral, COALESCE(i.Ineligible, 0) AS Ineligible, COALESCE(b.Balance, 0) AS LoanBalance,
                (COALESCE(i.Collateral, 0) + COALESCE(a.Amount, 0) - COALESCE(i.Ineligible, 0)) * s.AdvanceRate / 100 AS Gross
            FROM SubLoan s LEFT JOIN LoanType lt ON lt.Id = s.LoanTypeId
            LEFT JOIN (SELECT SubLoanId, SUM(Balance) AS Collateral, SUM(CASE WHEN Reason IS NULL THEN 0 ELSE Balance END) AS Ineligible
                FROM (" + OpenInvoices + @") o GROUP BY SubLoanId) i ON i.SubLoanId = s.Id
            LEFT JOIN (SELECT m.SubLoanId, SUM(m.Amount) AS Amount FROM ClientMaintenance m JOIN LoanAdjustmentType t ON t.Id = m.AdjustmentTypeId
                WHERE t.Kind = 'Collateral' AND m.ClientId = @clientId GROUP BY m.SubLoanId) a ON a.SubLoanId = s.Id
            LEFT JOIN " + ClientList.Balances + @" b ON b.SubLoanId = s.Id
            WHERE s.ClientId = @clientId AND (@loanType <= 0 OR s.LoanTypeId = @loanType)) x
            ORDER BY SubLoanNo";

        public ClientStatusARModel GetARClientStatus(int clientId)
        {
            // Aging buckets use whole days: up to 30 is current, then 31 to 60, 61 to 90 and over
            // 90. A future invoice date gives a negative age, which lands in current. Ineligible
            // sums every invoice with a reason, so it overlaps the aging buckets. The LEFT JOIN
            // gives a known client with no open invoices zeros instead of no row.
            var model = DbHelper.Single<ClientStatusARModel>(
                @"SELECT c.Id AS ClientId, c.ClientName, COALESCE(SUM(o.Balance), 0) AS TotalAR,
                    COALESCE(SUM(o.Balance) FILTER (WHERE o.DaysOld <= 30), 0) AS Current,
                    COALESCE(SUM(o.Balance) FILTER (WHERE o.DaysOld BETWEEN 31 AND 60), 0) AS Days31To60,
                    COALESCE(SUM(o.Balance) FILTER (WHERE o.DaysOld BETWEEN 61 AND 90), 0) AS Days61To90,
                    COALESCE(SUM(o.Balance) FILTER (WHERE o.DaysOld > 90), 0) AS Over90,
                    COALESCE(SUM(o.Balance) FILTER (WHERE o.Reason IS NOT NULL), 0) AS Ineligible
                  FROM Client c LEFT JOIN (" + OpenInvoices + @") o ON o.ClientId = c.Id WHERE c.Id = @clientId GROUP BY c.Id, c.ClientName",
                new { clientId });
            // Eligible AR, loan balance and availability are filled in only when the client was
            // found. Availability is the sum of the per-sub-loan figures, each already capped by
            // its own credit limit.
            if (model != null)
            {
                var subLoans = GetClientStatusbyType(clientId, 0).ToList();
                model.EligibleAR = model.TotalAR - model.Ineligible;
                model.LoanBalance = subLoans.Sum(s => s.LoanBalance);
                model.Availability = subLoans.Sum(s => s.Availability);
            }
            return model;
        }

        public ClientStatusCombinedModel GetCompainedClientStatus(int clientId)
        {
            var model = DbHelper.Single<ClientStatusCombinedModel>(
                @"SELECT c.Id AS ClientId, c.ClientName, COALESCE((SELECT SUM(LiabilityAmount) FROM ContingentLiability l
                    WHERE l.ClientId = c.Id AND l.Status IN ('Active', 'Release Initiated', 'Close Initiated')), 0) AS ContingentLiability
                  FROM Client c WHERE c.Id = @clientId", new { clientId });
            if (model != null)
            {
                model.SubLoans = GetClientStatusbyType(clientId, 0).ToList();
                model.Collateral = model.SubLoans.Sum(s => s.Collateral);
                model.Ineligible = model.SubLoans.Sum(s => s.Ineligible);
                model.LoanBalance = model.SubLoans.Sum(s => s.LoanBalance);
                model.Availability = model.SubLoans.Sum(s => s.Availability);
                // Example: sub-loan availability totalling 20,000 with 5,000 of contingent
                // liability leaves NetAvailability 15,000.
                model.NetAvailability = model.Availability - model.ContingentLiability;
            }
            return model;
        }

        public IEnumerable<ClientStatusInventoryModel> GetClientStatusbyType(int clientId, int loanType)
        {
            return DbHelper.Query<ClientStatusInventoryModel>(SubLoanSql, new { clientId, loanType });
        }

        public DetailIneligibleModel GetDetailIneligible(int clientId)
        {
            var invoices = DbHelper.Query<IneligibleInvoiceDetailModel>(
                @"SELECT o.Id AS InvoiceId, o.InvoiceNo, cu.CustomerName, o.InvoiceDate, o.DaysOld, o.Balance, o.Reason
                  FROM (" + OpenInvoices + @") o LEFT JOIN Customer cu ON cu.Id = o.CustomerId WHERE o.Reason IS NOT NULL ORDER BY o.InvoiceDate, o.InvoiceNo",
                new { clientId });
            // An invoice that is both marked and over 90 days counts in Over90 and in
            // MarkedIneligible but only once in TotalIneligible, so the first two can add up to
            // more than the total.
            return new DetailIneligibleModel
            {
                ClientId = clientId,
                Invoices = invoices,
                Over90 = invoices.Where(i => i.DaysOld > 90).Sum(i => i.Balance),
                MarkedIneligible = invoices.Where(i => i.Reason != "Over 90 days").Sum(i => i.Balance),
                TotalIneligible = invoices.Sum(i => i.Balance)
            };
        }
    }
}
