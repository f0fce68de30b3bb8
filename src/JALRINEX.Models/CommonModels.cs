/*
 * Defines the shapes shared across the models: lookup pairs, response and result wrappers, delete
 * and approval requests, report export settings and status enums. GetDescription is the one piece
 * of logic. It is an extension method that turns an enum member into display text from its
 * Description attribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace JALRINEX.Models
{
    public class BaseLookup
    {
        /// <summary>
        /// Both text and value are strings. BaseLookupInt is the same pair with an int value.
        /// </summary>
        public string text { get; set; }
        public string value { get; set; }
    }

    public class BaseLookupInt
    {
        public string text { get; set; }
        public int value { get; set; }
    }

    public class ResponseModel
    {
        public int Id { get; set; }
        public int Status { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Typed as object, so a reader has to cast it back to the concrete type it expects.
        /// </summary>
        public object ResponseObject { get; set; }
    }

    public class ResultModel
    {
        public int Status { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Declared dynamic, so member access on Data is resolved at run time. A wrong member name
        /// fails then, not at compile time.
        /// </summary>
        public dynamic Data { get; set; }
    }

    public class DeleteBaseModel
    {
        public List<int> Ids { get; set; }
        public int UserId { get; set; }
    }

    public class ApprovalModel
    {
        public List<int> Ids { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// UserId and CreatedBy are separate ints, and nothing here ties one to the other.
        /// </summary>
        public int CreatedBy { get; set; }
        public string Comment { get; set; }
    }

    public class ClientMaintenanceClientLookupModel
    {
        public IEnumerable<BaseLookup> ClientLookup { get; set; }
        public IEnumerable<BaseLookup> SubLoanLookup { get; set; }
        public IEnumerable<BaseLookup> CustomerLookup { get; set; }
    }

    public class ReportDataCollectionModel
    {
        public string DataSetName { get; set; }
        public IList ReportData { get; set; }
    }

    public class ReportExportModel
    {
        public string FileName { get; set; }
        public string ReportType { get; set; }
        public string ReportName { get; set; }
        public string DeviceInfo { get; set; }
        public string DataSetName { get; set; }
        /// <summary>
        /// ReportData holds one data set named by DataSetName. ReportDataCollection holds several
        /// sets, each named by its own DataSetName.
        /// </summary>
        public IEnumerable ReportData { get; set; }
        public List<ReportDataCollectionModel> ReportDataCollection { get; set; }
        public List<ReportParametersModel> ReportParametersCollection { get; set; }
    }

    public static class ReportParameters
    {
        /// <summary>
        /// Named constants let callers pass and compare these strings without repeating the
        /// literals.
        /// </summary>
        public const string PDF = "PDF";
        public const string Excel = "Excel";
    }

    public class ReportParametersModel
    {
        public string ParamaterName { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Backed by short, so casting to int gives 0 for Error and 1 for Success.
    /// </summary>
    public enum ActionStatus : short
    {
        Error = 0,
        Success = 1
    }

    public static class GlobalEnums
    {
        public enum ChargeBackType
        {
            [Description("Customer Charge-Back")]
            Customer = 1,
            [Description("Client Charge-Back")]
            Client = 2
        }

        /// <summary>
        /// Works on any enum. It reflects on the field named by the member and returns that field's
        /// Description text, falling back to the member name. For example, ChargeBackType.Customer
        /// gives "Customer Charge-Back", while ActionStatus.Success, which has no attribute, gives
        /// "Success".
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            // Passing false skips inherited attributes. FirstOrDefault yields null when no
            // Description is present, and the next line turns that null into the fallback.
            var attribute = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}
