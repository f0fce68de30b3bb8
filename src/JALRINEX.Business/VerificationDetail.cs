/*
 * Lists customer verifications one per row for display and export. Through the internal Rows
 * method it also serves the per-customer summary used by VerificationReport. Both shapes share one
 * FROM and WHERE, so the filters behave the same in the detail and the summary.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IVerificationDetail
    {
        ResultModel GetLookup();
        ResultModel GetVerificationDetail(VerificationDetailSearchModel search);
        ReportExportModel ExportVerificationDetail(VerificationDetailSearchModel search);
    }

    /// <summary>Invoice verifications made with customers: one row per verification.</summary>
    public class VerificationDetail : IVerificationDetail
    {
        public ResultModel GetLookup()
        {
            // The status choices come from the distinct values already stored in Verification.
            return ReportKit.Lookups(DbHelper.Query<BaseLookup>("SELECT DISTINCT Status text, Status value FROM Verification ORDER BY 1"));
        }

        public ResultModel GetVerificationDetail(VerificationDetailSearchModel search)
        {
            return ReportKit.Ok(Rows(search, false));
        }

        public ReportExportModel ExportVerificationDetail(VerificationDetailSearchModel search)
        {
            return ReportKit.Export("Verification Detail", search.reportType, "VerificationDetailDataSet", Rows(search, false), "rptVerificationDetail.rdlc");
        }

        internal static List<VerificationListModel> Rows(VerificationDetailSearchModel search, bool perCustomer)
        {
            // The customer and invoice joins are LEFT joins, so verifications without either still
            // appear, with CustomerId and the amounts set to 0 through COALESCE. A ClientId or
            // CustomerId of 0, an empty Status or a null date switches that filter off.
            const string from = @"FROM Verification v JOIN Client c ON c.Id = v.ClientId LEFT JOIN Customer cu ON cu.Id = v.CustomerId
                LEFT JOIN Invoice i ON i.Id = v.InvoiceId
                WHERE (@ClientId = 0 OR v.ClientId = @ClientId) AND (@CustomerId = 0 OR v.CustomerId = @CustomerId)
                  AND (COALESCE(@Status, '') = '' OR v.Status = @Status)
                  AND (@StartDate::date IS NULL OR v.VerificationDate >= @StartDate) AND (@EndDate::date IS NULL OR v.VerificationDate <= @EndDate)";
            // perCustomer picks the shape. In the grouped form, for example, verifications on
            // invoices of 300 and 200 plus one without an invoice give VerifiedCount 3 and
            // VerifiedAmount 500. The detail form sets VerifiedCount to 1 on each row so both
            // shapes fill the same model.
            return DbHelper.Query<VerificationListModel>(perCustomer
                ? @"SELECT v.ClientId, MIN(c.ClientName) ClientName, COALESCE(v.CustomerId, 0) CustomerId, MIN(cu.CustomerName) CustomerName,
                    COUNT(*) VerifiedCount, COALESCE(SUM(i.Amount), 0) VerifiedAmount, MAX(v.VerificationDate) VerificationDate "
                    + from + " GROUP BY v.ClientId, v.CustomerId ORDER BY 2, 4"
                : @"SELECT v.Id, v.ClientId, c.ClientName, COALESCE(v.CustomerId, 0) CustomerId, cu.CustomerName, i.InvoiceNo, COALESCE(i.Amount, 0) InvoiceAmount,
                    v.VerificationDate, v.ContactName, v.Status, v.Comments, 1 VerifiedCount, COALESCE(i.Amount, 0) VerifiedAmount "
                    + from + " ORDER BY v.VerificationDate DESC, v.Id", search);
        }
    }
}
