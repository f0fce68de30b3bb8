/*
 * Serves a charge-back report for one client: a customer lookup built from charge-back loan
 * transactions, and two grid queries. Both grid queries pass the same filter and 0 to
 * ChargeBack.Rows and differ only in the boolean flag, true for the customer list and false for
 * the invoice list.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IChargeBackReport
    {
        IEnumerable<BaseLookup> GetChargeBackCustomerNameLookUp(int clientId);
        IEnumerable<ChargeBackReportModelGrid2> GetChargeBackFilteredCustomerList(ChargeBackReportFiltersModel filter);
        IEnumerable<ChargeBackReportModelGrid2> GetChargeBackFilteredInvoiceList(ChargeBackReportFiltersModel filter);
    }

    /// <summary>Charge-back customer report: the customers of a client with charge-backs, then their charge-backs.</summary>
    public class ChargeBackReport : IChargeBackReport
    {
        public IEnumerable<BaseLookup> GetChargeBackCustomerNameLookUp(int clientId)
        {
            // A customer appears once however many charge-backs it has, and only through
            // charge-back rows that are neither reversed nor reversals of another row; ORDER BY 1
            // sorts by customer name.
            return DbHelper.Query<BaseLookup>(@"SELECT DISTINCT cu.CustomerName text, cu.Id::text value FROM LoanTransaction t JOIN Customer cu ON cu.Id = t.CustomerId
                WHERE t.TransactionType = 'ChargeBack' AND NOT t.IsReversed AND t.ReversalOfId IS NULL AND t.ClientId = @clientId ORDER BY 1", new { clientId });
        }

        public IEnumerable<ChargeBackReportModelGrid2> GetChargeBackFilteredCustomerList(ChargeBackReportFiltersModel filter)
        {
            return ChargeBack.Rows<ChargeBackReportModelGrid2>(filter, 0, true);
        }

        public IEnumerable<ChargeBackReportModelGrid2> GetChargeBackFilteredInvoiceList(ChargeBackReportFiltersModel filter)
        {
            return ChargeBack.Rows<ChargeBackReportModelGrid2>(filter, 0, false);
        }
    }
}
