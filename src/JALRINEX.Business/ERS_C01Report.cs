/*
 * Serves the ERS C01 position report. Rows come from Ledger.Position, and the same rows are turned
 * into a DataTable for export. Excel and PDF output are rendered by ReportKit from a DataSet the
 * caller supplies.
 */
using System.Collections.Generic;
using System.Data;
using ClosedXML.Excel;
using iTextSharp.text;
using JALRINEX.Extensions;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IERS_C01Report
    {
        IEnumerable<ERS_C01ReportListModel> GetERS_C01Report(ERS_C01ReportModel filter);
        DataTable ExportERS_C01ReportDT(ERS_C01ReportModel filter);
        XLWorkbook ExportERS_C01ReportDTInExcel(DataSet dataSet);
        void RenderERS_C01ReportInPDF(DataSet dataSet, Document document);
    }

    /// <summary>ERS C01: the collateral and loan position of every sub-loan at a date.</summary>
    public class ERS_C01Report : IERS_C01Report
    {
        public IEnumerable<ERS_C01ReportListModel> GetERS_C01Report(ERS_C01ReportModel filter)
        {
            return Ledger.Position(filter);
        }

        public DataTable ExportERS_C01ReportDT(ERS_C01ReportModel filter)
        {
            return Ledger.Position(filter).ToDataTable();
        }

        public XLWorkbook ExportERS_C01ReportDTInExcel(DataSet dataSet)
        {
            // The workbook is built from whatever tables the DataSet holds; nothing here is
            // specific to C01.
            return ReportKit.Excel(dataSet);
        }

        public void RenderERS_C01ReportInPDF(DataSet dataSet, Document document)
        {
            ReportKit.Pdf(dataSet, document);
        }
    }
}
