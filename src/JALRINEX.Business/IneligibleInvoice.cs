/*
 * Serves the ineligible-invoice report and the client aging lists, all through Aging.Rows. Two
 * aging lists pass Aging.ByClientCustomer as the first argument and their counterparts pass null,
 * with otherwise identical arguments. The ineligible report alone adds true and a reason code.
 * Report rows are either wrapped in a ResultModel for the screen or handed to ReportKit.Export
 * with an .rdlc template.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IIneligibleInvoice
    {
        ResultModel GetIneligbleInoviceReport(IneligibleInvoiceReportModel filter);
        ResultModel GetIneligbleInoviceReportforClient(IneligibleInvoiceReportModel filter);
        ReportExportModel ExportIneligbleInoviceReport(IneligibleInvoiceReportModel filter);
        ReportExportModel ExportIneligbleInoviceReportClient(IneligibleInvoiceReportModel filter);
        IEnumerable<BaseLookupInt> GetCustomerNameList(int clientId);
        IEnumerable<ClientAgingListModel> GetCustomerList(int clientId, DateTime asOfDate);
        IEnumerable<ClientAgingListModel> GetInvoiceList(int clientId, DateTime asOfDate);
        IEnumerable<ClientAgingListModel> GetClientAgingListOnFilter(ClientAgingModel filter);
        IEnumerable<ClientAgingListModel> GetInvoiceListOnClientAgingFilter(ClientAgingModel filter);
    }

    /// <summary>Ineligible invoices and the client aging screens (open invoices of one client).</summary>
    public class IneligibleInvoice : IIneligibleInvoice
    {
        public ResultModel GetIneligbleInoviceReport(IneligibleInvoiceReportModel filter)
        {
            return ReportKit.Ok(Ineligible(filter));
        }

        public ResultModel GetIneligbleInoviceReportforClient(IneligibleInvoiceReportModel filter)
        {
            // The client version refuses a filter without a client instead of running the query;
            // otherwise it is the same report.
            return filter.ClientId == 0
                ? new ResultModel { Status = (int)Status.Fail, Message = "Client is required" }
                : GetIneligbleInoviceReport(filter);
        }

        public ReportExportModel ExportIneligbleInoviceReport(IneligibleInvoiceReportModel filter)
        {
            // Both exports build identical rows and differ only in template:
            // rptIneligibleInvoice.rdlc here and rptClientIneligibleInvoice.rdlc for the client
            // copy.
            return ReportKit.Export("Ineligible Invoice", filter.reportType, "IneligibleInvoiceDataSet", Ineligible(filter), "rptIneligibleInvoice.rdlc");
        }

        public ReportExportModel ExportIneligbleInoviceReportClient(IneligibleInvoiceReportModel filter)
        {
            return ReportKit.Export("Ineligible Invoice", filter.reportType, "IneligibleInvoiceDataSet", Ineligible(filter), "rptClientIneligibleInvoice.rdlc");
        }

        public IEnumerable<BaseLookupInt> GetCustomerNameList(int clientId)
        {
            // Offers only customers with at least one factored invoice of this client that still
            // has money owed. DISTINCT collapses such a customer to one entry, sorted by name.
            return DbHelper.Query<BaseLookupInt>(@"SELECT DISTINCT cu.CustomerName text, cu.Id value FROM Invoice i JOIN Customer cu ON cu.Id = i.CustomerId
                WHERE i.ClientId = @clientId AND i.IsFactored AND i.Amount > i.PaidAmount ORDER BY 1", new { clientId });
        }

        public IEnumerable<ClientAgingListModel> GetCustomerList(int clientId, DateTime asOfDate)
        {
            // The unfiltered lists pass customer 0 and no invoice or assignment number.
            return Aging.Rows(Aging.ByClientCustomer, clientId, 0, asOfDate);
        }

        public IEnumerable<ClientAgingListModel> GetInvoiceList(int clientId, DateTime asOfDate)
        {
            return Aging.Rows(null, clientId, 0, asOfDate);
        }

        public IEnumerable<ClientAgingListModel> GetClientAgingListOnFilter(ClientAgingModel filter)
        {
            return Aging.Rows(Aging.ByClientCustomer, filter.ClientId, filter.CustomerId, filter.AsOfDate, filter.InvoiceNo, filter.AssignmentNo);
        }

        public IEnumerable<ClientAgingListModel> GetInvoiceListOnClientAgingFilter(ClientAgingModel filter)
        {
            return Aging.Rows(null, filter.ClientId, filter.CustomerId, filter.AsOfDate, filter.InvoiceNo, filter.AssignmentNo);
        }

        private static List<ClientAgingListModel> Ineligible(IneligibleInvoiceReportModel filter)
        {
            // The screen and both exports share this, so they show the same rows. The assignment
            // number is always null here, and the true flag plus ReasonCode set it apart from the
            // aging lists.
            return Aging.Rows(null, filter.ClientId, filter.CustomerId, filter.AsOfDate, filter.InvoiceNo, null, true, filter.ReasonCode);
        }
    }
}
