/*
 * Lists invoices not marked as factored, either summed per client and customer or one row per
 * invoice, along with the customers that have such invoices. All three queries append the shared
 * NonFactored FROM and WHERE clause, so any change to that clause changes every list the same way.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface INonFactoredInvoice
    {
        IEnumerable<BaseLookupInt> GetCustomerNameList(int clientId);
        IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredCustomerList(NonFactoredInvoiceModel filter);
        IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredInvoiceList(NonFactoredInvoiceModel filter);
    }

    /// <summary>Invoices a client reported without factoring them, per customer or per invoice.</summary>
    public class NonFactoredInvoice : INonFactoredInvoice
    {
        /// <summary>
        /// A ClientId or CustomerId of 0, a null or empty InvoiceNo and a null date each switch
        /// their condition off. InvoiceNo matches as a case-insensitive prefix, so 'INV1' finds
        /// 'inv100'. Both date bounds are inclusive.
        /// </summary>
        private const string NonFactored = @"FROM Invoice i JOIN Client c ON c.Id = i.ClientId JOIN Customer cu ON cu.Id = i.CustomerId
            WHERE NOT i.IsFactored AND (@ClientId = 0 OR i.ClientId = @ClientId) AND (@CustomerId = 0 OR i.CustomerId = @CustomerId)
              AND (COALESCE(@InvoiceNo, '') = '' OR i.InvoiceNo ILIKE @InvoiceNo || '%')
              AND (@FromDate::date IS NULL OR i.InvoiceDate >= @FromDate) AND (@ToDate::date IS NULL OR i.InvoiceDate <= @ToDate)";

        public IEnumerable<BaseLookupInt> GetCustomerNameList(int clientId)
        {
            // Only ClientId is set on the filter model, so the other filter fields keep the
            // model's defaults. The result is each distinct customer name and id with a
            // non-factored invoice for that client, or for all clients when clientId is 0.
            return DbHelper.Query<BaseLookupInt>("SELECT DISTINCT cu.CustomerName text, cu.Id value " + NonFactored + " ORDER BY 1",
                new NonFactoredInvoiceModel { ClientId = clientId });
        }

        public IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredCustomerList(NonFactoredInvoiceModel filter)
        {
            // Grouping by client and customer gives one row per pair, and MIN picks the single
            // name in each group. Balance is the unpaid remainder: invoices of 100 and 50, with 30
            // paid on the first, give Amount 150 and Balance 120.
            return DbHelper.Query<NonFactoredInvoiceListModel>(@"SELECT i.ClientId, MIN(c.ClientName) ClientName, i.CustomerId, MIN(cu.CustomerName) CustomerName,
                COUNT(*) InvoiceCount, SUM(i.Amount) Amount, SUM(i.Amount - i.PaidAmount) Balance "
                + NonFactored + " GROUP BY i.ClientId, i.CustomerId ORDER BY 2, 4", filter);
        }

        public IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredInvoiceList(NonFactoredInvoiceModel filter)
        {
            return DbHelper.Query<NonFactoredInvoiceListModel>(@"SELECT i.ClientId, c.ClientName, i.CustomerId, cu.CustomerName, i.InvoiceNo, i.InvoiceDate,
                1 InvoiceCount, i.Amount, i.Amount - i.PaidAmount Balance " + NonFactored + " ORDER BY c.ClientName, cu.CustomerName, i.InvoiceDate", filter);
        }
    }
}
