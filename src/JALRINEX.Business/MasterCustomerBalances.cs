/*
 * Reads one customer's open balances across the clients it is linked to, and the open invoices
 * behind a single client-customer pair. It also sets the credit code on client-customer links,
 * singly or in bulk, and both updates share the Update statement keyed by ClientId and CustomerId.
 * Balances count only invoices whose Amount exceeds PaidAmount, aged by days from InvoiceDate to
 * today's date.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IMasterCustomerBalances
    {
        ResponseModel CustomerClientCreditStatusUpdate(CustomeClientCreditCodeUpdateModel custcode);
        ResponseModel BulkCustomerClientCreditStatusUpdate(IEnumerable<CustomeClientCreditCodeUpdateModel> custcode);
        IEnumerable<MasterCustomerBalancesModel> GetCustomerBalancesList(int CustomerId);
        IEnumerable<BalanceScreenInvoiceViewModel> GetBalanceInvoiceDetail(int ClientId, int CustomerId);
    }

    /// <summary>
    /// A customer's open balances per client, aged from the invoice dates, and the client-customer credit code.
    /// </summary>
    public class MasterCustomerBalances : IMasterCustomerBalances
    {
        private const string Update = "UPDATE ClientCustomer SET CreditCodeId = @CreditCodeId WHERE ClientId = @ClientId AND CustomerId = @CustomerId";

        public ResponseModel CustomerClientCreditStatusUpdate(CustomeClientCreditCodeUpdateModel custcode)
        {
            var rows = DbHelper.Execute(Update, custcode);
            // Zero affected rows means no ClientCustomer link matched the pair. That is reported
            // as Status 0 with its own message, and Id echoes the customer id.
            return new ResponseModel { Id = custcode.CustomerId, Status = rows > 0 ? 1 : 0, Message = rows > 0 ? "Credit status updated." : "Customer is not linked to the client." };
        }

        public ResponseModel BulkCustomerClientCreditStatusUpdate(IEnumerable<CustomeClientCreditCodeUpdateModel> custcode)
        {
            // Given a list, Dapper runs the statement once per element inside one transaction and
            // returns the summed row count. For example, three items where one has no link give
            // rows = 2 and Status 1. An empty list gives 0 and Status 0.
            var rows = DbHelper.Transaction((conn, tx) => Dapper.SqlMapper.Execute(conn, Update, custcode, tx));
            return new ResponseModel { Status = rows > 0 ? 1 : 0, Message = rows + " credit status(es) updated." };
        }

        /// <summary>
        /// Buckets by age in days: 0 to 30 go to Current, 31 to 60 to Over30, 61 to 90 to Over60,
        /// and above 90 to Over90, while Balance sums all of them. For example, an invoice dated 45
        /// days ago with Amount 1000 and PaidAmount 400 adds 600 to Over30 and to Balance. A
        /// future-dated invoice has a negative age and lands in Current.
        /// </summary>
        public IEnumerable<MasterCustomerBalancesModel> GetCustomerBalancesList(int CustomerId)
        {
            // The LEFT JOIN keeps linked clients that have no open invoice. For them count(i.Id)
            // is 0, and COALESCE turns the null sums into 0.
            return DbHelper.Query<MasterCustomerBalancesModel>(@"SELECT cl.Id AS ClientId, cl.ClientNo, cl.ClientName, cc.CustomerId, cc.ClientCustomerNo, cc.CreditCodeId, cc.CreditLimit,
                count(i.Id) AS OpenInvoices,
                COALESCE(sum(i.Amount - i.PaidAmount) FILTER (WHERE current_date - i.InvoiceDate <= 30), 0) AS Current,
                COALESCE(sum(i.Amount - i.PaidAmount) FILTER (WHERE current_date - i.InvoiceDate BETWEEN 31 AND 60), 0) AS Over30,
                COALESCE(sum(i.Amount - i.PaidAmount) FILTER (WHERE current_date - i.InvoiceDate BETWEEN 61 AND 90), 0) AS Over60,
                COALESCE(sum(i.Amount - i.PaidAmount) FILTER (WHERE current_date - i.InvoiceDate > 90), 0) AS Over90,
                COALESCE(sum(i.Amount - i.PaidAmount), 0) AS Balance
                FROM ClientCustomer cc JOIN Client cl ON cl.Id = cc.ClientId
                LEFT JOIN Invoice i ON i.ClientId = cc.ClientId AND i.CustomerId = cc.CustomerId AND i.Amount > i.PaidAmount
                WHERE cc.CustomerId = @CustomerId
                GROUP BY cl.Id, cl.ClientNo, cl.ClientName, cc.CustomerId, cc.ClientCustomerNo, cc.CreditCodeId, cc.CreditLimit ORDER BY cl.ClientName", new { CustomerId });
        }

        public IEnumerable<BalanceScreenInvoiceViewModel> GetBalanceInvoiceDetail(int ClientId, int CustomerId)
        {
            // Age is whole days since the invoice date and Balance is the unpaid remainder. Fully
            // paid invoices are left out.
            return DbHelper.Query<BalanceScreenInvoiceViewModel>(@"SELECT Id, InvoiceNo, InvoiceDate, DueDate, Amount, Amount - PaidAmount AS Balance, current_date - InvoiceDate AS Age
                FROM Invoice WHERE ClientId = @ClientId AND CustomerId = @CustomerId AND Amount > PaidAmount ORDER BY InvoiceDate", new { ClientId, CustomerId });
        }
    }
}
