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

    /// <summary>Open invoices that still carry a discount the customer may take.</summary>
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
            return DbHelper.Query<ClientAgingListModel>(@"SELECT i.ClientId, c.ClientName, cu.CustomerName, i.InvoiceNo, i.InvoiceDate, i.DueDate, i.Amount, i.Amount - i.PaidAmount Balance, i.DiscountAmount
                FROM Invoice i JOIN Client c ON c.Id = i.ClientId LEFT JOIN Customer cu ON cu.Id = i.CustomerId
                WHERE i.DiscountAmount > 0 AND i.Amount > i.PaidAmount
                  AND (@ClientId = 0 OR i.ClientId = @ClientId) AND (@CustomerId = 0 OR i.CustomerId = @CustomerId)
                  AND (COALESCE(@InvoiceNo, '') = '' OR i.InvoiceNo ILIKE @InvoiceNo || '%')
                  AND (@AsOfDate::date IS NULL OR i.InvoiceDate <= @AsOfDate)
                ORDER BY c.ClientName, cu.CustomerName, i.InvoiceDate", filter);
        }
    }
}
