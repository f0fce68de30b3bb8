/*
 * Ages open factored invoices into 30-day buckets at an as-of date and serves the result as
 * lookups, an on-screen summary and a report export. ARAging sends its summary and export through
 * Aging.Rows, grouped by client and customer, and measures age from the due date. Aging.Rows
 * builds one Postgres query from an inner invoice select, a bucket projection and an optional
 * GROUP BY, then runs it through DbHelper. ReportKit holds the shared pieces: success wrapping,
 * active-record lookups, export models, and DataSet rendering to Excel worksheets or a PDF grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IARAging
    {
        ResultModel getARAgingLookUps();
        ResultModel getARAgingSummaryDetail(ARAgingSearchModel search);
        ReportExportModel ExportARAgingReport(ARAgingSearchModel search);
    }

    /// <summary>AR aging: open invoice balances per client and customer, aged by days past the due date.</summary>
    public class ARAging : IARAging
    {
        /// <summary>
        /// Falls back to the invoice date when an invoice has no due date, so every open invoice
        /// still gets an age.
        /// </summary>
        private const string DueDate = "COALESCE(i.DueDate, i.InvoiceDate)";

        public ResultModel getARAgingLookUps()
        {
            return ReportKit.Lookups();
        }

        public ResultModel getARAgingSummaryDetail(ARAgingSearchModel search)
        {
            return ReportKit.Ok(Rows(search));
        }

        public ReportExportModel ExportARAgingReport(ARAgingSearchModel search)
        {
            // The rows are queried again here rather than reused, so the export reflects the
            // database at export time.
            return ReportKit.Export("AR Aging", search.reportType, "ARAgingDataSet", Rows(search), "rptARAging.rdlc");
        }

        private static List<ClientAgingListModel> Rows(ARAgingSearchModel search)
        {
            // One row per client and customer pair with summed balances; the invoice, assignment
            // and ineligible filters keep their defaults and do not narrow the result.
            return Aging.Rows(Aging.ByClientCustomer, search.ClientId, search.CustomerId, search.AsOfDate, dateColumn: DueDate);
        }
    }

    /// <summary>Open invoices aged into 30-day buckets at an as-of date, by invoice or summed per group.</summary>
    internal static class Aging
    {
        public const string ByClientCustomer = "ClientId, ClientName, CustomerId, CustomerNo, CustomerName";
        public const string ByCustomer = "CustomerId, CustomerNo, CustomerName";

        /// <summary>
        /// groupBy serves as both the select list and the GROUP BY list, so it must name inner
        /// columns; null returns one row per invoice. Zero for clientId or customerId means no
        /// filter, and a null asOf becomes today with the time stripped.
        /// </summary>
        public static List<ClientAgingListModel> Rows(string groupBy, int clientId, int customerId, DateTime? asOf,
            string invoiceNo = null, string assignmentNo = null, bool ineligible = false, string reasonCode = null,
            string dateColumn = "i.InvoiceDate")
        {
            // Only factored invoices with an unpaid balance, dated on or before the as-of date,
            // qualify. Days is a whole-day difference, so an invoice due 45 days before the as-of
            // date has Days 45. Invoices without a customer share CustomerId 0, and the invoice
            // number matches as a case-insensitive prefix.
            var rows = $@"SELECT i.ClientId, c.ClientName, COALESCE(i.CustomerId, 0) CustomerId, cu.CustomerNo, cu.CustomerName,
                    i.Id InvoiceId, i.InvoiceNo, a.AssignmentNo, i.InvoiceDate, i.DueDate, i.IneligibleCodeId, ic.Description IneligibleReason,
                    @AsOf::date - {dateColumn} Days, i.Amount, i.Amount - i.PaidAmount Balance
                FROM Invoice i JOIN Client c ON c.Id = i.ClientId
                LEFT JOIN Customer cu ON cu.Id = i.CustomerId LEFT JOIN Assignment a ON a.Id = i.AssignmentId
                LEFT JOIN IneligibleCode ic ON ic.Id = i.IneligibleCodeId
                WHERE i.IsFactored AND i.Amount > i.PaidAmount AND i.InvoiceDate <= @AsOf
                  AND (@ClientId = 0 OR i.ClientId = @ClientId) AND (@CustomerId = 0 OR i.CustomerId = @CustomerId)
                  AND (COALESCE(@InvoiceNo, '') = '' OR i.InvoiceNo ILIKE @InvoiceNo || '%')
                  AND (COALESCE(@AssignmentNo, '') = '' OR a.AssignmentNo = @AssignmentNo)
                  AND (NOT @Ineligible OR (NOT i.IsEligible AND (COALESCE(@ReasonCode, '') = '' OR i.IneligibleCodeId::text = @ReasonCode)))";
            // Each balance lands in exactly one bucket: Days 45 fills Days31To60 and zeroes the
            // others. Invoices not yet due have negative Days and count as current.
            var buckets = @"CASE WHEN Days <= 30 THEN Balance ELSE 0 END AS ""current"",
                    CASE WHEN Days BETWEEN 31 AND 60 THEN Balance ELSE 0 END Days31To60,
                    CASE WHEN Days BETWEEN 61 AND 90 THEN Balance ELSE 0 END Days61To90,
                    CASE WHEN Days BETWEEN 91 AND 120 THEN Balance ELSE 0 END Days91To120,
                    CASE WHEN Days > 120 THEN Balance ELSE 0 END Over120";
            var sql = groupBy == null
                ? $"SELECT *, {buckets} FROM ({rows}) t ORDER BY ClientName, CustomerName, InvoiceDate, InvoiceNo"
                : $@"SELECT {groupBy}, SUM(Amount) Amount, SUM(Balance) Balance, SUM(""current"") AS ""current"", SUM(Days31To60) Days31To60,
                    SUM(Days61To90) Days61To90, SUM(Days91To120) Days91To120, SUM(Over120) Over120
                    FROM (SELECT *, {buckets} FROM ({rows}) t) b GROUP BY {groupBy} ORDER BY MIN(ClientName), MIN(CustomerName)";
            return DbHelper.Query<ClientAgingListModel>(sql, new
            {
                AsOf = (asOf ?? DateTime.Today).Date,
                ClientId = clientId,
                CustomerId = customerId,
                InvoiceNo = invoiceNo,
                AssignmentNo = assignmentNo,
                Ineligible = ineligible,
                ReasonCode = reasonCode
            });
        }
    }

    /// <summary>What the report classes share: lookups, result and export models, DataSet to Excel and PDF.</summary>
    internal static class ReportKit
    {
        public static ResultModel Ok(object data)
        {
            return new ResultModel { Status = (int)Status.Success, Data = data };
        }

        public static ResultModel Lookups(object extra = null)
        {
            // Sub-loan labels treat a null number or name as empty, so the label is never null;
            // extra is passed through untouched.
            return Ok(new
            {
                Clients = DbHelper.Query<BaseLookupInt>("SELECT ClientName text, Id value FROM Client WHERE IsActive ORDER BY ClientName"),
                Customers = DbHelper.Query<BaseLookupInt>("SELECT CustomerName text, Id value FROM Customer WHERE IsActive ORDER BY CustomerName"),
                SubLoans = DbHelper.Query<BaseLookupInt>("SELECT COALESCE(SubLoanNo, '') || ' ' || COALESCE(SubLoanName, '') text, Id value FROM SubLoan WHERE IsActive ORDER BY SubLoanNo"),
                Extra = extra
            });
        }

        public static ReportExportModel Export(string fileName, string reportType, string dataSet, IEnumerable data, string reportName,
            params ReportParametersModel[] parameters)
        {
            return new ReportExportModel
            {
                FileName = fileName,
                ReportType = string.IsNullOrEmpty(reportType) ? ReportParameters.PDF : reportType,
                DataSetName = dataSet,
                ReportData = data,
                ReportName = reportName,
                ReportParametersCollection = new List<ReportParametersModel>(parameters)
            };
        }

        public static XLWorkbook Excel(DataSet dataSet)
        {
            var workbook = new XLWorkbook();
            foreach (DataTable table in dataSet.Tables)
            {
                workbook.Worksheets.Add(table, table.TableName);
            }
            return workbook;
        }

        /// <summary>
        /// Opens the document, writes each table as a title paragraph and a grid headed by column
        /// names, then closes it.
        /// </summary>
        public static void Pdf(DataSet dataSet, Document document)
        {
            document.Open();
            foreach (DataTable table in dataSet.Tables)
            {
                document.Add(new Paragraph(table.TableName));
                // PdfPTable needs at least one column, so a table without columns still gets a
                // one-column grid.
                var grid = new PdfPTable(Math.Max(1, table.Columns.Count));
                foreach (DataColumn column in table.Columns)
                {
                    grid.AddCell(column.ColumnName);
                }
                foreach (DataRow row in table.Rows)
                {
                    foreach (var value in row.ItemArray)
                    {
                        // Cells fill left to right and wrap at the column count, so each row's
                        // values line up under the header; DBNull prints as an empty string.
                        grid.AddCell(Convert.ToString(value));
                    }
                }
                document.Add(grid);
            }
            document.Close();
        }
    }
}
