/*
 * Lists participant fundings by status and hands approval and deletion to the shared ClientFunding
 * routines, while keeping ParticipantSubLoan amounts in step. Approval II first makes sure a
 * ParticipantSubLoan row exists and then adds the funding amount to it. Deleting subtracts the
 * amount again, but only for fundings already Funded. History and the two type lookups are plain
 * queries.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IParticipantFunding
    {
        IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundingforApprovalI();
        IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII();
        ResponseModel ApproveParticipantFundingI(ApprovalModel model);
        ResponseModel FundingApprovalII(IEnumerable<ParticipantFundingApprovalIIModel> model);
        ResponseModel DeleteParticipantFund(ClientFundDeleteModel rec);
        IEnumerable<FundingHistoryListModel> GetParticipantFundingHistory(FundingHistorySearchModel searchvalues);
        IEnumerable<BaseLookup> GetPaymentTypeLookup();
        IEnumerable<BaseLookup> GetFeeTypeLookup();
    }

    /// <summary>
    /// Participant fundings of their share in a sub-loan: approval I, approval II (adds to the participation), history and delete.
    /// </summary>
    public class ParticipantFunding : IParticipantFunding
    {
        /// <summary>
        /// Every join except Participant is a LEFT join, so a funding is still listed when its
        /// sub-loan, client, payment type, fee type or users are missing. The two AppUser joins
        /// supply the requester and the first approver.
        /// </summary>
        private const string Select = @"SELECT f.Id, f.ParticipantId, p.ParticipantName, c.ClientName, s.SubLoanName, pt.PaymentTypeName AS PaymentType,
                ft.FeeTypeName AS FeeType, f.Amount, f.FeeAmount, f.RequestDate, f.FundingDate, f.Status,
                u.UserName AS RequestedBy, a.UserName AS ApprovedIBy, f.Comment
            FROM ParticipantFunding f JOIN Participant p ON p.Id = f.ParticipantId
            LEFT JOIN SubLoan s ON s.Id = f.SubLoanId LEFT JOIN Client c ON c.Id = s.ClientId
            LEFT JOIN PaymentType pt ON pt.Id = f.PaymentTypeId LEFT JOIN FundingFeeType ft ON ft.Id = f.FeeTypeId
            LEFT JOIN AppUser u ON u.Id = f.CreatedBy LEFT JOIN AppUser a ON a.Id = f.ApprovedIBy";

        private const string Participation = @"UPDATE ParticipantSubLoan p SET Amount = p.Amount {0} f.Amount FROM ParticipantFunding f
            WHERE f.Id = @Id AND {1} AND p.ParticipantId = f.ParticipantId AND p.SubLoanId = f.SubLoanId";

        public IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundingforApprovalI()
        {
            return DbHelper.Query<ParticipantFundingApprovalModel>(Select + " WHERE f.Status = 'Pending' ORDER BY f.Id");
        }

        public IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII()
        {
            return DbHelper.Query<ParticipantFundingApprovalModel>(Select + " WHERE f.Status = 'ApprovedI' ORDER BY f.Id");
        }

        public ResponseModel ApproveParticipantFundingI(ApprovalModel model)
        {
            return ClientFunding.ApproveI("ParticipantFunding", model);
        }

        public ResponseModel FundingApprovalII(IEnumerable<ParticipantFundingApprovalIIModel> model)
        {
            // The INSERT runs before the UPDATE, so the first funding of a participant in a
            // sub-loan has a row to add to. NOT EXISTS keeps a second row from being created. The
            // 'true' condition adds the amount with no status check.
            return ClientFunding.ApproveII("ParticipantFunding", model, @"INSERT INTO ParticipantSubLoan (ParticipantId, SubLoanId)
                SELECT ParticipantId, SubLoanId FROM ParticipantFunding f WHERE Id = @Id
                AND NOT EXISTS (SELECT 1 FROM ParticipantSubLoan p WHERE p.ParticipantId = f.ParticipantId AND p.SubLoanId = f.SubLoanId);"
                + string.Format(Participation, "+", "true"));
        }

        public ResponseModel DeleteParticipantFund(ClientFundDeleteModel rec)
        {
            return ClientFunding.Delete("ParticipantFunding", rec, string.Format(Participation, "-", "f.Status = 'Funded'"));
        }

        public IEnumerable<FundingHistoryListModel> GetParticipantFundingHistory(FundingHistorySearchModel searchvalues)
        {
            // A null ParticipantId or ClientId switches that condition off. The client is matched
            // through the funding's sub-loan.
            return DbHelper.Query<FundingHistoryListModel>(Select + ClientFunding.HistoryWhere
                + " AND (@ParticipantId::int IS NULL OR f.ParticipantId = @ParticipantId) AND (@ClientId::int IS NULL OR s.ClientId = @ClientId) ORDER BY f.Id DESC", searchvalues);
        }

        public IEnumerable<BaseLookup> GetPaymentTypeLookup()
        {
            return DbHelper.Query<BaseLookup>("SELECT PaymentTypeName AS text, Id::text AS value FROM PaymentType ORDER BY Id");
        }

        public IEnumerable<BaseLookup> GetFeeTypeLookup()
        {
            return DbHelper.Query<BaseLookup>("SELECT FeeTypeName AS text, Id::text AS value FROM FundingFeeType ORDER BY Id");
        }
    }
}
