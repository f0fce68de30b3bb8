/*
 * Lists client-customer relations with their notice date and open balance, filtered by the search.
 * The same list is exported to rptNOAReport.rdlc, and the lookups come from the shared ReportKit
 * set.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface INOAReport
    {
        ResultModel getNOALookUps();
        IEnumerable<NOAReportListModel> GetNOAReportList(NOAReportModel search);
        ReportExportModel ExportNOAReport(NOAReportModel search);
    }

    /// <summary>Notices of assignment: each client-customer relation, when its notice went out, and its open balance.</summary>
    public class NOAReport : INOAReport
    {
        public ResultModel getNOALookUps()
        {
            return ReportKit.Lookups();
        }

        public IEnumerable<NOAReportListModel> GetNOAReportList(NOAReportModel search)
        {
            // A ClientId or CustomerId of 0 means any. A null NOASent means all, true keeps
            // relations that have an NOADate, and false keeps those without. StartDate and EndDate
            // bound NOADate inclusively when given, and a relation with no NOADate fails any date
            // bound. The casts give PostgreSQL a type for parameters tested with IS NULL. Balance
            // is 0 when no invoice exists.
            return DbHelper.Query<NOAReportListModel>(@"SELECT cc.Id, cc.ClientId, c.ClientName, cc.CustomerId, cu.CustomerNo, cu.CustomerName, cc.NOADate,
                    COALESCE((SELECT SUM(i.Amount - i.PaidAmount) FROM Invoice i WHERE i.ClientId = cc.ClientId AND i.CustomerId = cc.CustomerId), 0) Balance
                FROM ClientCustomer cc JOIN Client c ON c.Id = cc.ClientId JOIN Customer cu ON cu.Id = cc.CustomerId
                WHERE (@ClientId = 0 OR cc.ClientId = @ClientId) AND (@CustomerId = 0 OR cc.CustomerId = @CustomerId)
                  AND (@NOASent::boolean IS NULL OR (cc.NOADate IS NOT NULL) = @NOASent)
                  AND (@StartDate::date IS NULL OR cc.NOADate >= @StartDate) AND (@EndDate::date IS NULL OR cc.NOADate <= @EndDate)
                ORDER BY c.ClientName, cu.CustomerName", search);
        }

        public ReportExportModel ExportNOAReport(NOAReportModel search)
        {
            // The export runs the same query, so it follows the same filter rules as the screen
            // list.
            return ReportKit.Export("NOA Report", search.reportType, "NOAReportDataSet", GetNOAReportList(search), "rptNOAReport.rdlc");
        }
    }
}
