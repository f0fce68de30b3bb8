/*
 * Charge-back reporting over LoanTransaction rows. The lookups add the ChargeBackType enum, with
 * each value's description as its text. Rows builds one shared filter. It then runs either a
 * per-transaction select, which the list and export here use, or a per-client-and-customer summary
 * through DbHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IChargeBack
    {
        ResultModel getChargeBackLookUps();
        IEnumerable<ChargeBackListModel> GetChargeBackFilteredList(ChargeBackSearchModel search);
        ReportExportModel ExportChargeBackReport(ChargeBackSearchModel search);
    }

    /// <summary>Charge-backs: loan transactions of type ChargeBack, by client, customer, type and date.</summary>
    public class ChargeBack : IChargeBack
    {
        public ResultModel getChargeBackLookUps()
        {
            // Every enum value becomes a lookup entry, with its description as text and its
            // integer as value; that integer is what the Type filter in Rows compares.
            return ReportKit.Lookups(Enum.GetValues(typeof(GlobalEnums.ChargeBackType)).Cast<GlobalEnums.ChargeBackType>()
                .Select(t => new BaseLookupInt { text = t.GetDescription(), value = (int)t }).ToList());
        }

        public IEnumerable<ChargeBackListModel> GetChargeBackFilteredList(ChargeBackSearchModel search)
        {
            return Rows<ChargeBackListModel>(search, search.ChargeBackType, false);
        }

        public ReportExportModel ExportChargeBackReport(ChargeBackSearchModel search)
        {
            return ReportKit.Export("Charge Back", search.reportType, "ChargeBackDataSet", Rows<ChargeBackListModel>(search, search.ChargeBackType, false), "rptChargeBack.rdlc");
        }

        internal static List<T> Rows<T>(ReceivableFilterModel filter, int type, bool perCustomer)
        {
            // Reversed transactions are left out, and so are the entries that reverse them, so a
            // reversed charge-back and its reversal both vanish from the report. A zero client,
            // customer or type, or a null date, turns that filter off; both dates are inclusive.
            var from = @"FROM LoanTransaction t JOIN Client c ON c.Id = t.ClientId LEFT JOIN Customer cu ON cu.Id = t.CustomerId
                LEFT JOIN Invoice i ON i.Id = t.InvoiceId
                WHERE t.TransactionType = 'ChargeBack' AND NOT t.IsReversed AND t.ReversalOfId IS NULL
                  AND (@ClientId = 0 OR t.ClientId = @ClientId) AND (@CustomerId = 0 OR t.CustomerId = @CustomerId)
                  AND (@Type = 0 OR t.ChargeBackType = @Type)
                  AND (@FromDate::date IS NULL OR t.TransactionDate >= @FromDate) AND (@ToDate::date IS NULL OR t.TransactionDate <= @ToDate)";
            // The summary groups by client and raw CustomerId, so charge-backs without a customer
            // form one group per client, reported as customer 0. ORDER BY 2, 4 sorts by client
            // name, then customer name. The detail form emits ChargeBackCount 1 per row so both
            // forms carry a count. It names only types 1 and 2 and leaves other type names null.
            var sql = perCustomer
                ? @"SELECT t.ClientId, MIN(c.ClientName) ClientName, COALESCE(t.CustomerId, 0) CustomerId, MIN(cu.CustomerName) CustomerName,
                    COUNT(*) ChargeBackCount, SUM(t.Amount) Amount, MAX(t.TransactionDate) TransactionDate " + from + " GROUP BY t.ClientId, t.CustomerId ORDER BY 2, 4"
                : @"SELECT t.Id, t.ClientId, c.ClientName, COALESCE(t.CustomerId, 0) CustomerId, cu.CustomerName, i.InvoiceNo, t.TransactionDate,
                    COALESCE(t.ChargeBackType, 0) ChargeBackType, CASE t.ChargeBackType WHEN 1 THEN 'Customer Charge-Back' WHEN 2 THEN 'Client Charge-Back' END ChargeBackTypeName,
                    t.Amount, t.Description, 1 ChargeBackCount " + from + " ORDER BY c.ClientName, t.TransactionDate, t.Id";
            return DbHelper.Query<T>(sql, new { filter.ClientId, filter.CustomerId, Type = type, filter.FromDate, filter.ToDate });
        }
    }
}
