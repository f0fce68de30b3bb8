/*
 * Searches master customers with one shared SQL text. Matches come back as typed rows for the
 * screen or as a DataTable for export. An export DataSet is turned into an Excel workbook by
 * ReportKit or written as a plain PDF table with iTextSharp. Filter maps blank text fields to null
 * so the query's IS NULL tests switch them off. A customer's DBA names are read separately by
 * customer id.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IMasterCustomerList
    {
        IEnumerable<MasterCustomerListModel> GetMasterCustomerList(MasterCustomerSearchModel cust);
        DataTable ExportMasterCustomerReportDT(MasterCustomerSearchModel cust);
        XLWorkbook ExportMasterCustomerInExcel(DataSet data);
        void RenderMasterCustomerInPDF(DataSet data, Document doc);
        IEnumerable<MasterCustomerNameAddressModel> GetDBACustomerList(int customerId);
    }

    /// <summary>
    /// The master customer search list, its Excel and PDF exports, and a customer's DBA names.
    /// </summary>
    public class MasterCustomerList : IMasterCustomerList
    {
        /// <summary>
        /// Each condition is skipped when its parameter is null. Name matches anywhere and ignores
        /// case, phone matches anywhere with case-sensitive LIKE, and number and city match as
        /// case-insensitive prefixes; for example, City "San" matches "Santa Fe" and "san jose".
        /// ClientCount and Balance are per-customer subqueries, and Balance sums the unpaid part of
        /// every invoice of the customer.
        /// </summary>
        private const string List = @"SELECT c.Id, c.CustomerNo, c.CustomerName, c.Address1, c.City, c.StateId, c.Zip, c.Phone, t.Description AS CustomerType, c.CreditLimit,
            (SELECT count(*) FROM ClientCustomer cc WHERE cc.CustomerId = c.Id) AS ClientCount,
            (SELECT COALESCE(sum(i.Amount - i.PaidAmount), 0) FROM Invoice i WHERE i.CustomerId = c.Id) AS Balance
            FROM Customer c LEFT JOIN CustomerMaintenance t ON t.Id = c.CustomerTypeId
            WHERE (@CustomerName IS NULL OR c.CustomerName ILIKE '%' || @CustomerName || '%')
            AND (@CustomerNo IS NULL OR c.CustomerNo ILIKE @CustomerNo || '%')
            AND (@City IS NULL OR c.City ILIKE @City || '%')
            AND (@StateId IS NULL OR c.StateId = @StateId)
            AND (@Phone IS NULL OR c.Phone LIKE '%' || @Phone || '%')
            AND (@CustomerTypeId IS NULL OR c.CustomerTypeId = @CustomerTypeId)
            AND (@ClientId IS NULL OR EXISTS (SELECT 1 FROM ClientCustomer cc WHERE cc.CustomerId = c.Id AND cc.ClientId = @ClientId))
            ORDER BY c.CustomerName";

        /// <summary>
        /// Empty and null text both become null, which switches that condition off. StateId,
        /// CustomerTypeId and ClientId pass through as given, so their conditions are off only when
        /// the value is null.
        /// </summary>
        private static object Filter(MasterCustomerSearchModel cust)
        {
            return new
            {
                CustomerName = string.IsNullOrEmpty(cust.CustomerName) ? null : cust.CustomerName,
                CustomerNo = string.IsNullOrEmpty(cust.CustomerNo) ? null : cust.CustomerNo,
                City = string.IsNullOrEmpty(cust.City) ? null : cust.City,
                Phone = string.IsNullOrEmpty(cust.Phone) ? null : cust.Phone,
                cust.StateId,
                cust.CustomerTypeId,
                cust.ClientId
            };
        }

        public IEnumerable<MasterCustomerListModel> GetMasterCustomerList(MasterCustomerSearchModel cust)
        {
            return DbHelper.Query<MasterCustomerListModel>(List, Filter(cust));
        }

        public DataTable ExportMasterCustomerReportDT(MasterCustomerSearchModel cust)
        {
            // Same query and filter as the screen list, returned as a DataTable from
            // DbHelper.Table.
            return DbHelper.Table(List, Filter(cust));
        }

        public XLWorkbook ExportMasterCustomerInExcel(DataSet data)
        {
            return ReportKit.Excel(data);
        }

        public void RenderMasterCustomerInPDF(DataSet data, Document doc)
        {
            // Only the first table of the DataSet is printed. A header row of column names comes
            // first, then every cell in row order, and PdfPTable wraps cells into rows by column
            // count.
            var table = data.Tables[0];
            var pdf = new PdfPTable(table.Columns.Count) { WidthPercentage = 100 };
            foreach (DataColumn column in table.Columns)
            {
                pdf.AddCell(new Phrase(column.ColumnName));
            }
            foreach (var cell in table.Rows.Cast<DataRow>().SelectMany(row => row.ItemArray))
            {
                // Database nulls arrive in ItemArray as DBNull, whose ToString is empty, so both
                // kinds print as blank cells.
                pdf.AddCell(new Phrase(cell == null ? "" : cell.ToString()));
            }
            // The passed Document is opened and closed here, so the caller must hand it over
            // unopened and cannot add to it afterwards.
            doc.Open();
            doc.Add(new Paragraph("Master Customer List"));
            doc.Add(pdf);
            doc.Close();
        }

        public IEnumerable<MasterCustomerNameAddressModel> GetDBACustomerList(int customerId)
        {
            // Only name rows flagged IsDBA are returned, sorted by Name.
            return DbHelper.Query<MasterCustomerNameAddressModel>("SELECT * FROM CustomerNameAddress WHERE CustomerId = @customerId AND IsDBA ORDER BY Name", new { customerId });
        }
    }
}
