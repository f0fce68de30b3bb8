using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IFundingApproval
    {
        FundingApprovalModel GetFundingApprovalList();
        IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalI();
        IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalII();
        IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundingforApprovalI();
        IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII();
    }

    /// <summary>
    /// The funding approval queues of clients and participants, read through their own classes.
    /// </summary>
    public class FundingApproval : IFundingApproval
    {
        /// <summary>
        /// Both fields are built at construction from concrete classes, with no way to pass other
        /// implementations in.
        /// </summary>
        private readonly IClientFunding client = new ClientFunding();
        private readonly IParticipantFunding participant = new ParticipantFunding();

        public FundingApprovalModel GetFundingApprovalList()
        {
            // One call here runs four separate reads, one per queue, by going through this class's
            // own forwarding methods.
            return new FundingApprovalModel
            {
                ClientFundingApprovalI = GetFundingforApprovalI(),
                ClientFundingApprovalII = GetFundingforApprovalII(),
                ParticipantFundingApprovalI = GetParticipantFundingforApprovalI(),
                ParticipantFundingApprovalII = GetParticipantFundsforApprovalII()
            };
        }

        public IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalI()
        {
            return client.GetFundingforApprovalI();
        }

        public IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalII()
        {
            return client.GetFundingforApprovalII();
        }

        public IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundingforApprovalI()
        {
            return participant.GetParticipantFundingforApprovalI();
        }

        public IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII()
        {
            return participant.GetParticipantFundsforApprovalII();
        }
    }
}
