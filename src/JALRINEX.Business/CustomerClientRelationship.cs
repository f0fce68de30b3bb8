/*
 * Manages a customer's link to a client: the client's own customer number, credit limit, credit
 * code, billing address and credit insurance. Saving creates a link only when the client and
 * customer are not already linked, and otherwise updates the link by its Id. The search and
 * billing queries read the customer master, so a form can start from a customer before any link
 * exists.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ICustomerClientRelationship
    {
        IEnumerable<MasterCustomerLiteModel> GetCustomerClientRelationshipFilteredList(string Phone, string searchTerm);
        CustomerClientRelationshipModel GetCustClientDetail(int id);
        CustomerClientRelationshipModel GetCustBillingAndCreditInsuranceInfo(int customerId);
        bool CheckCustomerClientRelationshipExists(int clientId, int customerId);
        ResponseModel SaveCustClientRelationship(CustomerClientRelationshipModel model);
    }

    /// <summary>
    /// The link of a master customer to a client, with its billing address, credit limit and credit insurance.
    /// </summary>
    public class CustomerClientRelationship : ICustomerClientRelationship
    {
        /// <summary>
        /// Ends with a space so a WHERE clause can be appended.
        /// </summary>
        private const string Detail = @"SELECT cc.*, c.CustomerName FROM ClientCustomer cc JOIN Customer c ON c.Id = cc.CustomerId ";

        public IEnumerable<MasterCustomerLiteModel> GetCustomerClientRelationshipFilteredList(string Phone, string searchTerm)
        {
            // Searches active master customers, not existing links. Phone matches anywhere, and
            // the search term matches the name anywhere or the number at its start. A null or
            // empty filter is ignored.
            return DbHelper.Query<MasterCustomerLiteModel>(@"SELECT Id, CustomerNo, CustomerName, Phone, City, StateId, Zip FROM Customer
                WHERE IsActive AND (COALESCE(@Phone, '') = '' OR Phone LIKE '%' || @Phone || '%')
                AND (COALESCE(@searchTerm, '') = '' OR CustomerName ILIKE '%' || @searchTerm || '%' OR CustomerNo ILIKE @searchTerm || '%')
                ORDER BY CustomerName", new { Phone, searchTerm });
        }

        public CustomerClientRelationshipModel GetCustClientDetail(int id)
        {
            // id is the link's own Id, not a client or customer id.
            return DbHelper.Single<CustomerClientRelationshipModel>(Detail + "WHERE cc.Id = @id", new { id });
        }

        public CustomerClientRelationshipModel GetCustBillingAndCreditInsuranceInfo(int customerId)
        {
            // Billing fields start from the customer's own address and credit limit. Credit
            // insurance comes from this customer's newest link (highest Id) with any client that
            // has a carrier set, so a new link can reuse it. Without such a link the carrier is
            // null and the limit is 0.
            return DbHelper.Single<CustomerClientRelationshipModel>(@"SELECT c.Id AS CustomerId, c.CustomerName, c.Address1 AS BillingAddress1, c.Address2 AS BillingAddress2,
                c.City AS BillingCity, c.StateId AS BillingStateId, c.Zip AS BillingZip, c.Phone AS BillingPhone, c.Email AS BillingEmail, c.CreditLimit, c.CreditCodeId,
                cc.CreditInsuranceCarrier, COALESCE(cc.CreditInsuranceLimit, 0) AS CreditInsuranceLimit
                FROM Customer c LEFT JOIN LATERAL (SELECT * FROM ClientCustomer x WHERE x.CustomerId = c.Id AND x.CreditInsuranceCarrier IS NOT NULL ORDER BY x.Id DESC LIMIT 1) cc ON true
                WHERE c.Id = @customerId", new { customerId });
        }

        public bool CheckCustomerClientRelationshipExists(int clientId, int customerId)
        {
            return DbHelper.Scalar<bool>("SELECT EXISTS (SELECT 1 FROM ClientCustomer WHERE ClientId = @clientId AND CustomerId = @customerId)", new { clientId, customerId });
        }

        public ResponseModel SaveCustClientRelationship(CustomerClientRelationshipModel model)
        {
            // Id 0 means a new link.
            if (model.Id == 0)
            {
                // Only one link is allowed per client and customer pair, so a second is refused.
                if (CheckCustomerClientRelationshipExists(model.ClientId, model.CustomerId))
                {
                    return new ResponseModel { Status = (int)Status.Fail, Message = "The customer is already linked to this client." };
                }
                model.Id = DbHelper.Scalar<int>(@"INSERT INTO ClientCustomer (ClientId, CustomerId, ClientCustomerNo, CreditLimit, CreditCodeId, BillingAddress1, BillingAddress2, BillingCity,
                    BillingStateId, BillingZip, BillingPhone, BillingEmail, CreditInsuranceCarrier, CreditInsuranceLimit)
                    VALUES (@ClientId, @CustomerId, @ClientCustomerNo, @CreditLimit, @CreditCodeId, @BillingAddress1, @BillingAddress2, @BillingCity,
                    @BillingStateId, @BillingZip, @BillingPhone, @BillingEmail, @CreditInsuranceCarrier, @CreditInsuranceLimit) RETURNING Id", model);
                return new ResponseModel { Id = model.Id, Status = (int)Status.Success, Message = "Relationship saved." };
            }
            // The client and customer of an existing link are not changed here.
            var rows = DbHelper.Execute(@"UPDATE ClientCustomer SET ClientCustomerNo = @ClientCustomerNo, CreditLimit = @CreditLimit, CreditCodeId = @CreditCodeId,
                BillingAddress1 = @BillingAddress1, BillingAddress2 = @BillingAddress2, BillingCity = @BillingCity, BillingStateId = @BillingStateId, BillingZip = @BillingZip,
                BillingPhone = @BillingPhone, BillingEmail = @BillingEmail, CreditInsuranceCarrier = @CreditInsuranceCarrier, CreditInsuranceLimit = @CreditInsuranceLimit
                WHERE Id = @Id", model);
            // Status is the affected row count: 1 when the link was updated, 0 when no link has
            // this Id.
            return new ResponseModel { Id = model.Id, Status = rows, Message = rows == 1 ? "Relationship updated." : "Relationship not found." };
        }
    }
}
