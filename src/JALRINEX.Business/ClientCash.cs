/*
 * Feeds the cash application screen in steps. It first gives active clients and payment types,
 * then a chosen client's sub-loans and linked customers, then that client's open invoices for one
 * customer. Each part is a separate DbHelper query that returns text/value lookups or invoice
 * rows.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientCash
    {
        ClientCashLookupModel GetClientCashLookup();
        ClientMaintenanceClientLookupModel GetCustomerbyClient(int clientId);
        IEnumerable<ClientCashInvoiceModel> GetInvoiceforCashApplication(int clientId, int customerId, string invoiceNo);
    }

    /// <summary>
    /// Lookups and open invoices for applying a client's cash.
    /// </summary>
    public class ClientCash : IClientCash
    {
        public ClientCashLookupModel GetClientCashLookup()
        {
            return new ClientCashLookupModel
            {
                ClientLookup = DbHelper.Query<BaseLookup>("SELECT ClientName AS text, Id::text AS value FROM Client WHERE IsActive ORDER BY ClientName"),
                PaymentTypeLookup = DbHelper.Query<BaseLookup>("SELECT PaymentTypeName AS text, Id::text AS value FROM PaymentType ORDER BY Id")
            };
        }

        public ClientMaintenanceClientLookupModel GetCustomerbyClient(int clientId)
        {
            // One anonymous parameter object serves all three queries, each of which binds
            // @ClientId.
            var param = new { ClientId = clientId };
            return new ClientMaintenanceClientLookupModel
            {
                ClientLookup = DbHelper.Query<BaseLookup>("SELECT ClientName AS text, Id::text AS value FROM Client WHERE Id = @ClientId", param),
                SubLoanLookup = DbHelper.Query<BaseLookup>("SELECT SubLoanName AS text, Id::text AS value FROM SubLoan WHERE ClientId = @ClientId ORDER BY SubLoanName", param),
                CustomerLookup = DbHelper.Query<BaseLookup>(@"SELECT cu.CustomerName AS text, cu.Id::text AS value FROM ClientCustomer cc
                    JOIN Customer cu ON cu.Id = cc.CustomerId WHERE cc.ClientId = @ClientId ORDER BY cu.CustomerName", param)
            };
        }

        public IEnumerable<ClientCashInvoiceModel> GetInvoiceforCashApplication(int clientId, int customerId, string invoiceNo)
        {
            // Only invoices with an unpaid balance are returned, oldest first; for example, Amount
            // 1000 and PaidAmount 400 give Balance 600. invoiceNo matches as a case-insensitive
            // prefix. A null invoiceNo becomes an empty string, so every open invoice of the
            // customer matches.
            return DbHelper.Query<ClientCashInvoiceModel>(@"SELECT Id, InvoiceNo, InvoiceDate, DueDate, Amount, PaidAmount, Amount - PaidAmount AS Balance
                FROM Invoice WHERE ClientId = @ClientId AND CustomerId = @CustomerId AND Amount > PaidAmount AND InvoiceNo ILIKE @InvoiceNo || '%'
                ORDER BY InvoiceDate, InvoiceNo", new { ClientId = clientId, CustomerId = customerId, InvoiceNo = invoiceNo ?? "" });
        }
    }
}
