/*
 * Thin front for the availability report: lookups come from ReportKit and rows from
 * Ledger.Position, shown on screen or exported through an RDLC template.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IAvailabilityReport
    {
        ResultModel getAvailabilityReportLookUps();
        ResultModel getAvailabilityReportSummary(AvailabilityReportSearchModel search);
        ReportExportModel ExportAvailabilityReport(AvailabilityReportSearchModel search);
    }

    /// <summary>Availability per sub-loan: eligible receivables times the advance rate, less the loan balance.</summary>
    public class AvailabilityReport : IAvailabilityReport
    {
        public ResultModel getAvailabilityReportLookUps()
        {
            return ReportKit.Lookups();
        }

        public ResultModel getAvailabilityReportSummary(AvailabilityReportSearchModel search)
        {
            // The summary and the export each call Ledger.Position anew, so nothing computed for
            // the summary is reused by a later export.
            return ReportKit.Ok(Ledger.Position(search));
        }

        public ReportExportModel ExportAvailabilityReport(AvailabilityReportSearchModel search)
        {
            return ReportKit.Export("Availability Report", search.reportType, "AvailabilityDataSet", Ledger.Position(search), "rptAvailabilityReport.rdlc");
        }
    }
}
