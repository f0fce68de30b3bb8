/*
 * Shapes data for batch file processing and the credit line change report.
 * CITCreditLineChangesModel serves both as a result row and as the search request, carrying the
 * date range and paging fields beside the row values. CITCreditLineChangesResponseModel returns a
 * page of such rows with its counts. The file models share one set of properties through
 * CitFileModel.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class BatchProcessModel
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public DateTime? FileDate { get; set; }
        public int RecordCount { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
        public int UserId { get; set; }
    }

    public class CITCreditLineChangesModel : SearchDetail
    {
        public int Id { get; set; }
        public int BatchProcessId { get; set; }
        public string JALRINEXCustomerNo { get; set; }
        public string RefactorCustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string OldLineType { get; set; }
        public string NewLineType { get; set; }
        /// <summary>
        /// Both amounts are nullable, so a missing amount stays distinct from a zero line.
        /// </summary>
        public decimal? OldLineAmount { get; set; }
        public decimal? NewLineAmount { get; set; }
        public DateTime DateOfUpdate { get; set; }
        public string Status { get; set; }
        public string Exception { get; set; }
        /// <summary>
        /// These request fields sit on the same class as the row values, so every row in the
        /// response data carries them too.
        /// </summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int Draw { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
        public List<SearchColumn> Columns { get; set; }
        public List<SearchOrder> Order { get; set; }
        public SearchValue Search { get; set; }
        public string reportType { get; set; }
    }

    public class CITCreditLineChangesResponseModel
    {
        public int Draw { get; set; }
        public int recordsTotal { get; set; }
        public int recordsFiltered { get; set; }
        /// <summary>
        /// Same four fields as GridResponseModel&lt;T&gt; in FundingModels, but declared
        /// separately, so a change to one shape is not picked up by the other.
        /// </summary>
        public IList<CITCreditLineChangesModel> data { get; set; }
    }

    public class CitFileModel
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public DateTime FileDate { get; set; }
        public int RecordCount { get; set; }
        public decimal TotalAmount { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// The empty subclasses add no members. They only give the CitFileModel shape distinct type
    /// names.
    /// </summary>
    public class BatchOrderTransmissionModel : CitFileModel
    {
    }

    public class CreditDecisionUpdateModel : CitFileModel
    {
    }

    public class CitAximListModel : CitFileModel
    {
    }

    /// <summary>
    /// Every field is nullable, so any of the filters can be left empty.
    /// </summary>
    public class CitAximReportSearchModel
    {
        public string FileName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
