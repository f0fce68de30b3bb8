/*
 * Serves the invoice date aging screen with the shared report lookups, the grid rows, and an
 * export of those rows through rptInvoiceDateAging.rdlc. Grid and export both take their rows from
 * the private Rows helper, so both run with the same query arguments for a given search.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IInvoiceDateAging
    {
        ResultModel getInvoiceDateAgingLookUps();
        ResultModel getInvoiceDateAgingSummaryDetail(InvoiceDateAgingSearchModel search);
        ReportExportModel ExportInvoiceDateAgingReport(InvoiceDateAgingSearchModel search);
    }

    /// <summary>Invoice date aging: open invoices per client and customer, aged by days since the invoice date.</summary>
    public class InvoiceDateAging : IInvoiceDateAging
    {
        public ResultModel getInvoiceDateAgingLookUps()
        {
            return ReportKit.Lookups();
        }

        public ResultModel getInvoiceDateAgingSummaryDetail(InvoiceDateAgingSearchModel search)
        {
            return ReportKit.Ok(Rows(search));
        }

        public ReportExportModel ExportInvoiceDateAgingReport(InvoiceDateAgingSearchModel search)
        {
            return ReportKit.Export("Invoice Date Aging", search.reportType, "InvoiceDateAgingDataSet", Rows(search), "rptInvoiceDateAging.rdlc");
        }

        private static List<ClientAgingListModel> Rows(InvoiceDateAgingSearchModel search)
        {
            // Unlike customer aging, this uses the ByClientCustomer grouping and passes the
            // search's invoice number as an extra argument after the as-of date.
            return Aging.Rows(Aging.ByClientCustomer, search.ClientId, search.CustomerId, search.AsOfDate, search.InvoiceNo);
        }
    }
}
