/*
 * Serves the ERS T01 transaction report. Rows come from Ledger.Transactions, and the same rows are
 * turned into a DataTable for export. Excel and PDF output are rendered by ReportKit from a
 * DataSet the caller supplies.
 */
using System.Collections.Generic;
using System.Data;
using ClosedXML.Excel;
using iTextSharp.text;
using JALRINEX.Extensions;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IERS_T01Report
    {
        IEnumerable<TransactionListModel> GetERS_T01Report(ERS_T01ReportModel filter);
        DataTable ExportERS_T01ReportDT(ERS_T01ReportModel filter);
        XLWorkbook ExportERS_T01ReportDTInExcel(DataSet dataSet);
        void RenderERS_T01ReportInPDF(DataSet dataSet, Document document);
    }

    /// <summary>ERS T01: the loan transactions of a period with running balances.</summary>
    public class ERS_T01Report : IERS_T01Report
    {
        public IEnumerable<TransactionListModel> GetERS_T01Report(ERS_T01ReportModel filter)
        {
            return Ledger.Transactions(filter);
        }

        public DataTable ExportERS_T01ReportDT(ERS_T01ReportModel filter)
        {
            return Ledger.Transactions(filter).ToDataTable();
        }

        public XLWorkbook ExportERS_T01ReportDTInExcel(DataSet dataSet)
        {
            // The workbook is built from whatever tables the DataSet holds; nothing here is
            // specific to T01.
            return ReportKit.Excel(dataSet);
        }

        public void RenderERS_T01ReportInPDF(DataSet dataSet, Document document)
        {
            ReportKit.Pdf(dataSet, document);
        }
    }
}
