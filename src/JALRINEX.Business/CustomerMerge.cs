/*
 * Folds one active customer into another in a single transaction. Every row in the listed tables
 * and every client link moves from the duplicate to the surviving customer. The duplicate is then
 * deactivated, with ParentCustomerId pointing at the survivor. GetCustomerInfo supplies the counts
 * and open balance for each side before a merge is chosen.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ICustomerMerge
    {
        CustomerMergeModel GetCustomerInfo(int customerId);
        ResponseModel MergeCustomer(CustomerMergeModel model);
    }

    /// <summary>
    /// Merges a duplicate master customer into another: its client links, orders, invoices, transactions,
    /// charge-backs, set-asides, cash, verifications, contacts, notes and names move to the surviving customer, and the duplicate is made inactive.
    /// </summary>
    public class CustomerMerge : ICustomerMerge
    {
        /// <summary>
        /// These tables have their CustomerId rewritten wholesale. ClientCustomer is handled
        /// separately because its pairs need de-duplication first. Each name is joined straight
        /// into the UPDATE text, so it must be an exact table name.
        /// </summary>
        private static readonly string[] Moved = { "Orders", "Invoice", "LoanTransaction", "CustomerContact", "CustomerNote", "CustomerNameAddress", "CustomerLineTypeHistory", "CustomerQueue",
            "ChargeBack", "InEligibleSetAside", "OnAccountCash", "Verification", "ClientMaintenance", "CitCreditLineChange" };

        public CustomerMergeModel GetCustomerInfo(int customerId)
        {
            // COALESCE makes a customer with no invoices show a balance of 0 rather than null.
            return DbHelper.Single<CustomerMergeModel>(@"SELECT c.Id AS CustomerId, c.CustomerNo, c.CustomerName, c.Address1, c.City, c.StateId, c.Zip, c.Phone,
                (SELECT count(*) FROM ClientCustomer cc WHERE cc.CustomerId = c.Id) AS ClientCount,
                (SELECT count(*) FROM Invoice i WHERE i.CustomerId = c.Id) AS InvoiceCount,
                (SELECT COALESCE(sum(i.Amount - i.PaidAmount), 0) FROM Invoice i WHERE i.CustomerId = c.Id) AS Balance
                FROM Customer c WHERE c.Id = @customerId", new { customerId });
        }

        public ResponseModel MergeCustomer(CustomerMergeModel model)
        {
            // Passes only when the ids differ and exactly two of them are active customer rows; a
            // missing or inactive customer lowers the count to 1 or 0.
            if (model.CustomerId == model.MergeToCustomerId || DbHelper.Scalar<int>("SELECT count(*) FROM Customer WHERE Id IN (@CustomerId, @MergeToCustomerId) AND IsActive", model) != 2)
            {
                return new ResponseModel { Id = model.CustomerId, Status = (int)Status.Fail, Message = "Select two different active customers." };
            }
            return DbHelper.Transaction((conn, tx) =>
            {
                foreach (var table in Moved)
                {
                    Dapper.SqlMapper.Execute(conn, "UPDATE " + table + " SET CustomerId = @MergeToCustomerId WHERE CustomerId = @CustomerId", model, tx);
                }
                // Must run before the repointing UPDATE below, so no client ends up linked twice
                // to the survivor. For example, if the duplicate is linked to clients 3 and 5 and
                // the survivor to 5, the (5, duplicate) row is deleted and (3, duplicate) becomes
                // (3, survivor).
                Dapper.SqlMapper.Execute(conn, @"DELETE FROM ClientCustomer d WHERE d.CustomerId = @CustomerId
                    AND EXISTS (SELECT 1 FROM ClientCustomer s WHERE s.CustomerId = @MergeToCustomerId AND s.ClientId = d.ClientId)", model, tx);
                Dapper.SqlMapper.Execute(conn, "UPDATE ClientCustomer SET CustomerId = @MergeToCustomerId WHERE CustomerId = @CustomerId", model, tx);
                // The duplicate row is kept but made inactive, and the response carries the
                // survivor's id.
                Dapper.SqlMapper.Execute(conn, "UPDATE Customer SET IsActive = false, ParentCustomerId = @MergeToCustomerId, ModifiedBy = @UserId, ModifiedDate = now() WHERE Id = @CustomerId", model, tx);
                return new ResponseModel { Id = model.MergeToCustomerId, Status = (int)Status.Success, Message = "Customer merged." };
            });
        }
    }
}
