/*
 * Updates a customer's credit fields and, in the same transaction, logs the new line type and
 * credit limit to CustomerLineTypeHistory when either of them changes. It also lists that history
 * newest first.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IMasterCustomerCreditInfo
    {
        ResponseModel CustomerCreditInfoUpdate(MasterCustomerCreditInformationModel cust);
        IEnumerable<CustomerLineTypeHistoryModel> getCustomerLineTypeHistories(int CustomerId);
    }

    /// <summary>
    /// Credit information of a master customer; every change of line type or credit limit is kept in the history.
    /// </summary>
    public class MasterCustomerCreditInfo : IMasterCustomerCreditInfo
    {
        public ResponseModel CustomerCreditInfoUpdate(MasterCustomerCreditInformationModel cust)
        {
            var rows = DbHelper.Transaction((conn, tx) =>
            {
                // Runs before the update because it compares against the stored values, which
                // would already match afterwards. IS DISTINCT FROM treats NULL as a value, so NULL
                // to 5000 counts as a change, while resaving the same values writes no history
                // row.
                Dapper.SqlMapper.Execute(conn, @"INSERT INTO CustomerLineTypeHistory (CustomerId, LineType, CreditLimit, UserId)
                    SELECT Id, @LineType, @CreditLimit, @UserId FROM Customer
                    WHERE Id = @CustomerId AND (LineType IS DISTINCT FROM @LineType OR CreditLimit IS DISTINCT FROM @CreditLimit)", cust, tx);
                return Dapper.SqlMapper.Execute(conn, @"UPDATE Customer SET LineType = @LineType, CreditLimit = @CreditLimit, DunsNo = @DunsNo, CreditRating = @CreditRating,
                    CreditReviewDate = @CreditReviewDate, ModifiedBy = @UserId, ModifiedDate = now() WHERE Id = @CustomerId", cust, tx);
            });
            // Status is the updated row count: 1, or 0 when no Customer has the Id, in which case
            // the history insert also selected nothing.
            return new ResponseModel { Id = cust.CustomerId, Status = rows, Message = rows == 1 ? "Credit information updated." : "Customer not found." };
        }

        public IEnumerable<CustomerLineTypeHistoryModel> getCustomerLineTypeHistories(int CustomerId)
        {
            // Id DESC orders entries that share a ChangedDate.
            return DbHelper.Query<CustomerLineTypeHistoryModel>("SELECT * FROM CustomerLineTypeHistory WHERE CustomerId = @CustomerId ORDER BY ChangedDate DESC, Id DESC", new { CustomerId });
        }
    }
}
