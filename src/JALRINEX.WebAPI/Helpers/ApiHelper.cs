/*
 * Holds two helpers: a free-text filter over credit line change rows, and a ModelState extension
 * that flattens validation errors into HTML list items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Http.ModelBinding;
using JALRINEX.Models;
using System.Globalization;

namespace JALRINEX.WebAPI
{
    public static class ApiHelper
    {
        public static IEnumerable<CITCreditLineChangesModel> FilterCreditLineChanges(IEnumerable<CITCreditLineChangesModel> details, string searchText)
        {
            DateTime searchDateTime;
            // A null search returns every row. An empty search is not caught here and matches any
            // row with a non-null text field, because every string contains the empty string.
            if (searchText == null) { return details; }
            // If the text is not an exact MM/dd/yyyy date, TryParseExact leaves searchDateTime at
            // DateTime.MinValue, which switches off the date comparison below.
            DateTime.TryParseExact(searchText, "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out searchDateTime);

            // A row matches when any text field contains the search text, ignoring case, when
            // DateOfUpdate falls on the parsed day at any time, or when an amount formatted with
            // "#.##" contains the text. For example, 1500.5 formats as "1500.5" and 1500 as
            // "1500", so a search for "1500" hits both.
            return details.Where(x => x.JALRINEXCustomerNo.ContainsIgnoringCase(searchText)
                    || x.CustomerName.ContainsIgnoringCase(searchText)
                    || x.RefactorCustomerNo.ContainsIgnoringCase(searchText)
                    || x.JALRINEXCustomerNo.ContainsIgnoringCase(searchText)
                    || x.OldLineType.ContainsIgnoringCase(searchText)
                    || x.NewLineType.ContainsIgnoringCase(searchText)
                    || (searchDateTime != DateTime.MinValue && x.DateOfUpdate.Date.Year == searchDateTime.Date.Year && x.DateOfUpdate.Date.Month == searchDateTime.Date.Month && x.DateOfUpdate.Date.Day == searchDateTime.Date.Day)
                    || (x.OldLineAmount.HasValue && x.OldLineAmount.Value.ToString("#.##").ContainsIgnoringCase(searchText))
                    || (x.NewLineAmount.HasValue && x.NewLineAmount.Value.ToString("#.##").ContainsIgnoringCase(searchText))
                    || x.Status.ContainsIgnoringCase(searchText)
                    || x.Exception.ContainsIgnoringCase(searchText));
        }
    }
    public static class ExtensionHelper {
        public static string GetErrorMessages(this ModelStateDictionary modelState) {
            StringBuilder errorMessage = new StringBuilder();
            modelState.Values.ToList().ForEach(modelValue => {
                modelValue.Errors.ToList().ForEach(error => {
                    // Each message is wrapped in li tags with no enclosing list element. An empty
                    // ModelState yields an empty string.
                    errorMessage.Append("<li>" + error.ErrorMessage + "</li>");
                });
            });
            return errorMessage.ToString();
        }
    }
}
