/*
 * Reports term changes on invoices, filtered by client, status and change date, and offers the
 * statuses already found in TermChange as the filter lookup. The export runs the same query as the
 * on-screen list and passes its rows to ReportKit.Export.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ITermChanges
    {
        ResultModel GetLookup();
        IEnumerable<TermChangeReportModel> GetTermChangesList(TermChangeReportModel filter);
        ReportExportModel ExportTermChangesReport(TermChangeReportModel filter);
    }

    /// <summary>Term changes requested on invoices, with their status, by client and date.</summary>
    public class TermChanges : ITermChanges
    {
        public ResultModel GetLookup()
        {
            // The status choices are built from the values present in TermChange, so a status
            // appears only once some change carries it.
            return ReportKit.Lookups(DbHelper.Query<BaseLookup>("SELECT DISTINCT Status text, Status value FROM TermChange ORDER BY 1"));
        }

        public IEnumerable<TermChangeReportModel> GetTermChangesList(TermChangeReportModel filter)
        {
            // The stored OldTerms and NewTerms text takes precedence, and the Terms names fill in
            // only where that text is null. The LEFT JOINs keep changes whose customer or terms
            // rows are missing. The newest changes come first, and Id orders changes that share a
            // date.
            return DbHelper.Query<TermChangeReportModel>(@"SELECT tc.Id, i.ClientId, c.ClientName, cu.CustomerName, i.InvoiceNo, tc.OldTermsId, tc.NewTermsId,
                    COALESCE(tc.OldTerms, ot.TermName) OldTerms, COALESCE(tc.NewTerms, nt.TermName) NewTerms,
                    tc.OldDueDate, tc.NewDueDate, tc.Status, tc.ChangeDate
                FROM TermChange tc JOIN Invoice i ON i.Id = tc.InvoiceId JOIN Client c ON c.Id = i.ClientId LEFT JOIN Customer cu ON cu.Id = i.CustomerId
                LEFT JOIN Terms ot ON ot.Id = tc.OldTermsId LEFT JOIN Terms nt ON nt.Id = tc.NewTermsId
                WHERE (@ClientId = 0 OR i.ClientId = @ClientId) AND (COALESCE(@Status, '') = '' OR tc.Status = @Status)
                  AND (@StartDate::date IS NULL OR tc.ChangeDate >= @StartDate) AND (@EndDate::date IS NULL OR tc.ChangeDate <= @EndDate)
                ORDER BY tc.ChangeDate DESC, tc.Id", filter);
        }

        public ReportExportModel ExportTermChangesReport(TermChangeReportModel filter)
        {
            return ReportKit.Export("Terms Change Report", filter.reportType, "TermChangeDataSet", GetTermChangesList(filter), "rptTermChangeReport.rdlc");
        }
    }
}
