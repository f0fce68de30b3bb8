/*
 * Builds the management dashboard from Ledger.Position, called with "ClientId" for per-client rows
 * and with an empty string for the total. The screen returns both result sets together. The two
 * exports each render one of the sets into its own RDLC layout, and both use the
 * ManagementDashBoardDataSet name.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IManagementDashBoard
    {
        ResultModel getManagementDashBoardLookUps();
        ResultModel getManagementDashBoardReportSummary(ManagementDashboardSearchModel search);
        ReportExportModel ExportManagementDashBoardReport(ManagementDashboardSearchModel search);
        ReportExportModel ExportManagementDashBoardSummaryReport(ManagementDashboardSearchModel search);
    }

    /// <summary>Management dashboard: collateral, loans, availability and period movements per client and in total.</summary>
    public class ManagementDashBoard : IManagementDashBoard
    {
        public ResultModel getManagementDashBoardLookUps()
        {
            return ReportKit.Lookups();
        }

        public ResultModel getManagementDashBoardReportSummary(ManagementDashboardSearchModel search)
        {
            // Two separate Position calls run for each screen request, one filling Clients and one
            // filling Total.
            return ReportKit.Ok(new { Clients = Ledger.Position(search, "ClientId"), Total = Ledger.Position(search, "") });
        }

        public ReportExportModel ExportManagementDashBoardReport(ManagementDashboardSearchModel search)
        {
            // The detail export uses the "ClientId" set, the same one shown as Clients on screen.
            return ReportKit.Export("Management Dashboard", search.reportType, "ManagementDashBoardDataSet", Ledger.Position(search, "ClientId"), "rptManagementDashBoard.rdlc");
        }

        public ReportExportModel ExportManagementDashBoardSummaryReport(ManagementDashboardSearchModel search)
        {
            // The summary export uses the empty-string set, the same one shown as Total on screen.
            return ReportKit.Export("Management Dashboard Summary", search.reportType, "ManagementDashBoardDataSet", Ledger.Position(search, ""), "rptManagementDashBoardSummary.rdlc");
        }
    }
}
