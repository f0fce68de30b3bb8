/*
 * On-screen and exported customer aging come from the same Aging.Rows call with the ByCustomer
 * grouping and the filter's client, customer and as-of date. The screen wraps the rows with
 * ReportKit.Ok.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface ICustomerAging
    {
        ResultModel GetCustomerAging(CustomerAgingModel filter);
        ReportExportModel ExportCustomerAgingReport(CustomerAgingModel filter);
    }

    /// <summary>Customer aging: each customer's open balance over all clients, aged by invoice date.</summary>
    public class CustomerAging : ICustomerAging
    {
        public ResultModel GetCustomerAging(CustomerAgingModel filter)
        {
            return ReportKit.Ok(Aging.Rows(Aging.ByCustomer, filter.ClientId, filter.CustomerId, filter.AsOfDate));
        }

        public ReportExportModel ExportCustomerAgingReport(CustomerAgingModel filter)
        {
            // The export hands the same rows to rptCustomerAging.rdlc as the CustomerAgingDataSet,
            // in the report type the filter asks for.
            return ReportKit.Export("Customer Aging", filter.reportType, "CustomerAgingDataSet",
                Aging.Rows(Aging.ByCustomer, filter.ClientId, filter.CustomerId, filter.AsOfDate), "rptCustomerAging.rdlc");
        }
    }
}
