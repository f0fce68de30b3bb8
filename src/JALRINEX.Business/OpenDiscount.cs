/*
 * Builds the open-discount rows through Rows on every call and hands them either to ReportKit.Ok
 * for display or to ReportKit.Export. The two exports use the same data set name and the same rows
 * and differ only in the layout file, one per invoice and one per client.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IOpenDiscount
    {
        ResultModel GetOpenDiscountReport(OpenDiscountSearchModel filter);
        ReportExportModel ExportOpenDiscountReport(OpenDiscountSearchModel filter);
        ReportExportModel ExportOpenDiscountClientReport(OpenDiscountSearchModel filter);
    }

    /// <summary>Open invoices that still carry a discount the customer may take: set on the invoice, or its terms' discount within their days.</summary>
    public class OpenDiscount : IOpenDiscount
    {
        public ResultModel GetOpenDiscountReport(OpenDiscountSearchModel filter)
        {
            return ReportKit.Ok(Rows(filter));
        }

        public ReportExportModel ExportOpenDiscountReport(OpenDiscountSearchModel filter)
        {
            return ReportKit.Export("Open Discount", filter.reportType, "OpenDiscountDataSet", Rows(filter), "rptOpenDiscount.rdlc");
        }

        public ReportExportModel ExportOpenDiscountClientReport(OpenDiscountSearchModel filter)
        {
            return ReportKit.Export("Open Discount", filter.reportType, "OpenDiscountDataSet", Rows(filter), "rptOpenDiscountClient.rdlc");
        }

        private static List<ClientAgingListModel> Rows(OpenDiscountSearchModel filter)
        {
            // The inner query works out DiscountAmount and the outer WHERE drops rows where it is
            // 0, because a WHERE can't refer to a select-list alias at the same level. A positive
            // DiscountAmount on the invoice wins. Otherwise the terms' percent applies while
            // InvoiceDate plus DiscountDays is on or after the as-of date: for example, 1000 at 2%
            // within 10 days gives 20.00. With no terms the comparison is null and the result is
            // 0. A missing @AsOfDate means the current date.
            return DbHelper.Query<ClientAgingListModel>(@"SELECT * FROM (SELECT i.ClientId, c.ClientName, COALESCE(i.CustomerId, 0) CustomerId, cu.CustomerNo, cu.CustomerName,
                    i.Id InvoiceId, i.InvoiceNo, i.InvoiceDate, i.DueDate, COALESCE(@AsOfDate::date, current_date) - i.InvoiceDate Days, i.Amount, i.Amount - i.PaidAmount Balance,
                    CASE WHEN i.DiscountAmount > 0 THEN i.DiscountAmount
                        WHEN i.InvoiceDate + t.DiscountDays >= COALESCE(@AsOfDate::date, current_date) THEN ROUND(i.Amount * t.DiscountPercent / 100, 2) ELSE 0 END DiscountAmount
                FROM Invoice i JOIN Client c ON c.Id = i.ClientId LEFT JOIN Customer cu ON cu.Id = i.CustomerId LEFT JOIN Terms t ON t.Id = i.TermsId
                WHERE i.Amount > i.PaidAmount
                  AND (@ClientId = 0 OR i.ClientId = @ClientId) AND (@CustomerId = 0 OR i.CustomerId = @CustomerId)
                  AND (COALESCE(@InvoiceNo, '') = '' OR i.InvoiceNo ILIKE @InvoiceNo || '%')
                  AND (@AsOfDate::date IS NULL OR i.InvoiceDate <= @AsOfDate)) d
                WHERE DiscountAmount > 0 ORDER BY ClientName, CustomerName, InvoiceDate", filter);
        }
    }
}
