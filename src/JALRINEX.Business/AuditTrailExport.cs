/*
 * Builds the export description for the audit trail report. The rows come from AuditTrail.Search,
 * and the RDLC file and data set names are fixed here.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IAuditTrailExport
    {
        ReportExportModel GetExportAuditTrailList(AuditTrailModel search);
    }

    /// <summary>
    /// Audit trail report of every change the search selects.
    /// </summary>
    public class AuditTrailExport : IAuditTrailExport
    {
        public ReportExportModel GetExportAuditTrailList(AuditTrailModel search)
        {
            return new ReportExportModel
            {
                FileName = "AuditTrail",
                ReportName = "AuditTrail.rdlc",
                ReportType = search.reportType ?? ReportParameters.PDF,
                DataSetName = "AuditTrailDataSet",
                ReportData = AuditTrail.Search(search, false)
            };
        }
    }
}
