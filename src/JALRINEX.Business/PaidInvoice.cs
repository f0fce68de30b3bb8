/*
 * Lists invoices of one client that have any payment, as a customer lookup, as per-customer totals
 * or as one row per invoice. Every query appends the shared Paid clause. GetPaidCustomerList is
 * simply GetCustomerListOnFilter with only ClientId set.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IPaidInvoice
    {
        IEnumerable<BaseLookupInt> GetPaidCustomerNameList(int clientId);
        IEnumerable<PaidInvoiceModel> GetPaidCustomerList(int clientId);
        IEnumerable<PaidInvoiceModel> GetCustomerListOnFilter(PaidInvoiceModel filter);
        IEnumerable<PaidInvoiceModel> GetPaidInvoiceListOnFilter(PaidInvoiceModel filter);
    }

    /// <summary>Paid invoices of a client: per customer or per invoice, filtered by customer, invoice and paid date.</summary>
    public class PaidInvoice : IPaidInvoice
    {
        /// <summary>
        /// ClientId is always compared as given, so unlike CustomerId, a value of 0 does not mean
        /// all clients. A CustomerId of 0, an empty InvoiceNo or a null date switches that
        /// condition off. The date range applies to PaidDate, not InvoiceDate.
        /// </summary>
        private const string Paid = @"FROM Invoice i JOIN Client c ON c.Id = i.ClientId JOIN Customer cu ON cu.Id = i.CustomerId
            WHERE i.PaidAmount > 0 AND i.ClientId = @ClientId AND (@CustomerId = 0 OR i.CustomerId = @CustomerId)
              AND (COALESCE(@InvoiceNo, '') = '' OR i.InvoiceNo ILIKE @InvoiceNo || '%')
              AND (@FromDate::date IS NULL OR i.PaidDate >= @FromDate) AND (@ToDate::date IS NULL OR i.PaidDate <= @ToDate)";

        public IEnumerable<BaseLookupInt> GetPaidCustomerNameList(int clientId)
        {
            return DbHelper.Query<BaseLookupInt>("SELECT DISTINCT cu.CustomerName text, cu.Id value " + Paid + " ORDER BY 1",
                new PaidInvoiceModel { ClientId = clientId });
        }

        public IEnumerable<PaidInvoiceModel> GetPaidCustomerList(int clientId)
        {
            return GetCustomerListOnFilter(new PaidInvoiceModel { ClientId = clientId });
        }

        public IEnumerable<PaidInvoiceModel> GetCustomerListOnFilter(PaidInvoiceModel filter)
        {
            // For each customer, PaidDate is the latest payment date among its invoices.
            // PaidAmount includes partial payments too, since the Paid clause only requires
            // PaidAmount > 0.
            return DbHelper.Query<PaidInvoiceModel>(@"SELECT i.ClientId, MIN(c.ClientName) ClientName, i.CustomerId, MIN(cu.CustomerName) CustomerName,
                COUNT(*) InvoiceCount, SUM(i.Amount) Amount, SUM(i.PaidAmount) PaidAmount, MAX(i.PaidDate) PaidDate "
                + Paid + " GROUP BY i.ClientId, i.CustomerId ORDER BY 4", filter);
        }

        public IEnumerable<PaidInvoiceModel> GetPaidInvoiceListOnFilter(PaidInvoiceModel filter)
        {
            // Each row sets InvoiceCount to 1 so that the per-invoice list fills the same model as
            // the grouped one.
            return DbHelper.Query<PaidInvoiceModel>(@"SELECT i.ClientId, c.ClientName, i.CustomerId, cu.CustomerName, i.InvoiceNo, i.InvoiceDate,
                i.PaidDate, i.Amount, i.PaidAmount, 1 InvoiceCount " + Paid + " ORDER BY cu.CustomerName, i.PaidDate, i.InvoiceNo", filter);
        }
    }
}
