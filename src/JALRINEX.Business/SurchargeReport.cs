/*
 * Totals the Surcharge loan transactions that are not reversed, per client over a date range, for
 * display, export or a client list. All three entry points go through Rows, which settles the end
 * date before querying.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ISurchargeReport
    {
        ResultModel GetSurchargeReport(SurchargeReportSearchModel search);
        ReportExportModel ExportSurchargeReport(SurchargeReportSearchModel search);
        IEnumerable<ClientSurchargeReportModel> GetSurchargeReportOnClientList(ClientSurchargeReportModel search);
    }

    /// <summary>Surcharge fees charged to clients (loan transactions of type Surcharge), summed per client.</summary>
    public class SurchargeReport : ISurchargeReport
    {
        public ResultModel GetSurchargeReport(SurchargeReportSearchModel search)
        {
            // ToDate wins when both ToDate and AsOfDate are given. GetSurchargeReportOnClientList
            // below uses AsOfDate alone.
            return ReportKit.Ok(Rows(search.ClientId, search.FromDate, search.ToDate ?? search.AsOfDate));
        }

        public ReportExportModel ExportSurchargeReport(SurchargeReportSearchModel search)
        {
            return ReportKit.Export("Surcharge Report", search.reportType, "ClientSurchargeFeeReport",
                Rows(search.ClientId, search.FromDate, search.ToDate ?? search.AsOfDate), "rptSurchargeReport.rdlc");
        }

        public IEnumerable<ClientSurchargeReportModel> GetSurchargeReportOnClientList(ClientSurchargeReportModel search)
        {
            return Rows(search.ClientId, search.FromDate, search.AsOfDate);
        }

        private static List<ClientSurchargeReportModel> Rows(int clientId, DateTime? fromDate, DateTime? toDate)
        {
            // A missing end date becomes today, and .Date cuts the time to midnight before the <=
            // comparison. The end date is echoed back as AsOfDate on each row. With no FromDate
            // the range is open at the start, and a clientId of 0 includes every client.
            return DbHelper.Query<ClientSurchargeReportModel>(@"SELECT c.Id ClientId, c.ClientNo, c.ClientName, @ToDate AsOfDate,
                    COUNT(*) SurchargeCount, SUM(t.Amount) SurchargeAmount
                FROM LoanTransaction t JOIN Client c ON c.Id = t.ClientId
                WHERE t.TransactionType = 'Surcharge' AND NOT t.IsReversed AND (@ClientId = 0 OR t.ClientId = @ClientId)
                  AND (@FromDate::date IS NULL OR t.TransactionDate >= @FromDate) AND t.TransactionDate <= @ToDate
                GROUP BY c.Id, c.ClientNo, c.ClientName ORDER BY c.ClientName",
                new { ClientId = clientId, FromDate = fromDate, ToDate = (toDate ?? DateTime.Today).Date });
        }
    }
}
