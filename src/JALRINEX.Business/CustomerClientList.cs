/*
 * Serves the customer-client list screen and the customer pickers tied to one client. The list
 * shows each link with its credit limit and the open invoice balance for that client and customer,
 * narrowed by whichever search fields were filled in.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ICustomerClientList
    {
        IEnumerable<CustomerClientListModel> getCustomerClientFilteredList(CustomerClientSearchModel custsearch);
        ResultModel getCustomerClientLookUps();
        IEnumerable<BaseLookupInt> GetCustomerLookupforClient(int ClientId);
        IEnumerable<BaseLookupInt> GetUnPaidCustomerLookupforClient(int ClientId);
    }

    /// <summary>
    /// Customer-client relationships as a filtered list, and the customers of one client.
    /// </summary>
    public class CustomerClientList : ICustomerClientList
    {
        public IEnumerable<CustomerClientListModel> getCustomerClientFilteredList(CustomerClientSearchModel custsearch)
        {
            // Balance is the unpaid part of every invoice for this client and customer, or 0 when
            // there are none. For example, an invoice of 500 with 200 paid plus one of 300 fully
            // paid gives 300.
            return DbHelper.Query<CustomerClientListModel>(@"SELECT cc.Id, cc.ClientId, cl.ClientNo, cl.ClientName, cc.CustomerId, c.CustomerNo, c.CustomerName, cc.ClientCustomerNo,
                c.City, c.StateId, cc.CreditLimit,
                (SELECT COALESCE(sum(i.Amount - i.PaidAmount), 0) FROM Invoice i WHERE i.ClientId = cc.ClientId AND i.CustomerId = cc.CustomerId) AS Balance
                FROM ClientCustomer cc JOIN Client cl ON cl.Id = cc.ClientId JOIN Customer c ON c.Id = cc.CustomerId
                WHERE (@ClientId IS NULL OR cc.ClientId = @ClientId) AND (@CustomerId IS NULL OR cc.CustomerId = @CustomerId)
                AND (@CustomerName IS NULL OR c.CustomerName ILIKE '%' || @CustomerName || '%')
                AND (@City IS NULL OR c.City ILIKE @City || '%') AND (@StateId IS NULL OR c.StateId = @StateId)
                ORDER BY cl.ClientName, c.CustomerName", new
            {
                ClientId = custsearch.ClientId > 0 ? custsearch.ClientId : null,
                CustomerId = custsearch.CustomerId > 0 ? custsearch.CustomerId : null,
                CustomerName = string.IsNullOrEmpty(custsearch.CustomerName) ? null : custsearch.CustomerName,
                City = string.IsNullOrEmpty(custsearch.City) ? null : custsearch.City,
                custsearch.StateId
            });
        }

        public ResultModel getCustomerClientLookUps()
        {
            // Both lists hold active records only and are returned together inside Data.
            return new ResultModel
            {
                Status = (int)Status.Success,
                Data = new
                {
                    ClientLookup = DbHelper.Query<BaseLookupInt>("SELECT Id AS value, ClientName AS text FROM Client WHERE IsActive ORDER BY ClientName"),
                    CustomerLookup = DbHelper.Query<BaseLookupInt>("SELECT Id AS value, CustomerName AS text FROM Customer WHERE IsActive ORDER BY CustomerName")
                }
            };
        }

        public IEnumerable<BaseLookupInt> GetCustomerLookupforClient(int ClientId)
        {
            // Returns every customer linked to the client, active or not.
            return DbHelper.Query<BaseLookupInt>(@"SELECT c.Id AS value, c.CustomerName AS text FROM Customer c JOIN ClientCustomer cc ON cc.CustomerId = c.Id
                WHERE cc.ClientId = @ClientId ORDER BY c.CustomerName", new { ClientId });
        }

        public IEnumerable<BaseLookupInt> GetUnPaidCustomerLookupforClient(int ClientId)
        {
            // Returns customers with at least one invoice of this client that is not fully paid. A
            // ClientCustomer link is not required.
            return DbHelper.Query<BaseLookupInt>(@"SELECT c.Id AS value, c.CustomerName AS text FROM Customer c
                WHERE EXISTS (SELECT 1 FROM Invoice i WHERE i.CustomerId = c.Id AND i.ClientId = @ClientId AND i.Amount > i.PaidAmount) ORDER BY c.CustomerName", new { ClientId });
        }
    }
}
