/*
 * Serves the per-customer verification summary by reusing VerificationDetail: its status lookup,
 * and its Rows query with perCustomer set to true, for both display and export.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IVerificationReport
    {
        ResultModel GetLookup();
        ResultModel GetVerificationReport(VerificationReportSearchModel search);
        ReportExportModel ExportVerificationReport(VerificationReportSearchModel search);
    }

    /// <summary>Verifications summed per client and customer: how many invoices, for how much.</summary>
    public class VerificationReport : IVerificationReport
    {
        public ResultModel GetLookup()
        {
            return new VerificationDetail().GetLookup();
        }

        public ResultModel GetVerificationReport(VerificationReportSearchModel search)
        {
            // Passing true makes Rows group by client and customer instead of returning one row
            // per verification.
            return ReportKit.Ok(VerificationDetail.Rows(search, true));
        }

        public ReportExportModel ExportVerificationReport(VerificationReportSearchModel search)
        {
            return ReportKit.Export("Verification Report", search.reportType, "VerificationReportDataSet", VerificationDetail.Rows(search, true), "rptVerificationReport.rdlc");
        }
    }
}
