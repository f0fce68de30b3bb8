/*
 * Handles cash received on account through the OnAccountCash table and its Status column. Rows
 * start Pending and are moved to Approved or Deleted in bulk. Only Approved rows appear in the
 * cash list and the unapplied cash report. Every query shares one select that joins client and
 * customer names and derives the unapplied amount. The export reuses the filtered list and adds
 * the customer name as a report parameter.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IClientOnAccountCash
    {
        ClientOnAccountCashApproveLiteModel GetOnAccountCashApprovalList();
        ResponseModel ApproveNonFactoredCash(ApprovalModel approvalModel);
        ResponseModel DeleteNonFactoredCash(ApprovalModel approvalModel);
        IEnumerable<OnAccountCashApprovalModel> GetOnAccountCashList(OnAccountCashLiteModel model);
        IEnumerable<OnAccountCashApprovalModel> GetFilteredUnappliedCashList(UnappliedCashReportModel unapplieCash);
        ReportExportModel ExportUnappliedCash(UnappliedCashReportModel unapplieCash);
    }

    /// <summary>
    /// Cash received on account of a client (factored or not): approval, lists and the unapplied cash report.
    /// </summary>
    public class ClientOnAccountCash : IClientOnAccountCash
    {
        /// <summary>
        /// Customer is a LEFT JOIN, so cash without a customer still appears. UnappliedAmount is
        /// Amount less AppliedAmount; for example, 500 received with 200 applied leaves 300.
        /// </summary>
        private const string Select = @"SELECT o.Id, o.ClientId, c.ClientName, o.CustomerId, cu.CustomerName, o.CheckNo, o.ReceivedDate, o.Amount,
                o.AppliedAmount, o.Amount - o.AppliedAmount AS UnappliedAmount, o.IsNonFactored, o.Comment
            FROM OnAccountCash o JOIN Client c ON c.Id = o.ClientId LEFT JOIN Customer cu ON cu.Id = o.CustomerId";

        public ClientOnAccountCashApproveLiteModel GetOnAccountCashApprovalList()
        {
            var list = DbHelper.Query<OnAccountCashApprovalModel>(Select + " WHERE o.Status = 'Pending' ORDER BY c.ClientName, o.Id");
            return new ClientOnAccountCashApproveLiteModel
            {
                OnAccountCashApproval = list,
                ClientLookup = list.GroupBy(o => o.ClientId).Select(g => new BaseLookup { text = g.First().ClientName, value = g.Key.ToString() }).ToList()
            };
        }

        public ResponseModel ApproveNonFactoredCash(ApprovalModel approvalModel)
        {
            return SetStatus(approvalModel, "Approved");
        }

        public ResponseModel DeleteNonFactoredCash(ApprovalModel approvalModel)
        {
            return SetStatus(approvalModel, "Deleted");
        }

        public IEnumerable<OnAccountCashApprovalModel> GetOnAccountCashList(OnAccountCashLiteModel model)
        {
            // Here an unset filter is null, whereas the unapplied list uses 0 to mean all; both
            // dates are inclusive.
            return DbHelper.Query<OnAccountCashApprovalModel>(Select + @" WHERE o.Status = 'Approved'
                AND (@ClientId::int IS NULL OR o.ClientId = @ClientId) AND (@CustomerId::int IS NULL OR o.CustomerId = @CustomerId)
                AND (@FromDate::date IS NULL OR o.ReceivedDate >= @FromDate) AND (@ToDate::date IS NULL OR o.ReceivedDate <= @ToDate)
                ORDER BY o.ReceivedDate, o.Id", model);
        }

        public IEnumerable<OnAccountCashApprovalModel> GetFilteredUnappliedCashList(UnappliedCashReportModel unapplieCash)
        {
            // Only approved cash with something left to apply is listed.
            return DbHelper.Query<OnAccountCashApprovalModel>(Select + @" WHERE o.Status = 'Approved' AND o.Amount > o.AppliedAmount
                AND (@ClientId = 0 OR o.ClientId = @ClientId) AND (@CustomerId = 0 OR o.CustomerId = @CustomerId)
                ORDER BY c.ClientName, o.ReceivedDate", unapplieCash);
        }

        public ReportExportModel ExportUnappliedCash(UnappliedCashReportModel unapplieCash)
        {
            // CustomerId 0 gives All Customers; otherwise the name is read from Customer for the
            // CustomerName report parameter.
            var customer = unapplieCash.CustomerId == 0 ? "All Customers"
                : DbHelper.Scalar<string>("SELECT CustomerName FROM Customer WHERE Id = @CustomerId", unapplieCash);
            return new ReportExportModel
            {
                FileName = "UnAppliedCash",
                ReportType = unapplieCash.ReportType ?? ReportParameters.PDF,
                DataSetName = "dsUnappliedCash",
                ReportData = GetFilteredUnappliedCashList(unapplieCash),
                ReportParametersCollection = new List<ReportParametersModel> { new ReportParametersModel { ParamaterName = "CustomerName", Value = customer } },
                ReportName = "rptUnappliedCash.rdlc",
                DeviceInfo = "<DeviceInfo></DeviceInfo>"
            };
        }

        private static ResponseModel SetStatus(ApprovalModel model, string status)
        {
            // Only rows still Pending are touched, so repeating an approval or delete on the same
            // ids updates nothing the second time. A null comment keeps the stored one. The
            // affected row count and the lowercase status, approved or deleted, go to
            // Approval.Result to build the response.
            var count = DbHelper.Execute(@"UPDATE OnAccountCash SET Status = @Status, ApprovedBy = @UserId, ApprovedDate = now(), Comment = COALESCE(@Comment, Comment)
                WHERE Id = ANY(@Ids) AND Status = 'Pending'", new { Ids = Approval.Ids(model.Ids), model.UserId, model.Comment, Status = status });
            return Approval.Result(count, status.ToLower());
        }
    }
}
