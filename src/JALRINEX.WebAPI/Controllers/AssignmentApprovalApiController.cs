/*
 * Backs a server-side paged grid of assignments awaiting approval, plus a footer total and
 * approver actions, all through the injected IAssignment service. Each grid call reloads the full
 * list, narrows it with Filter on the search text, and pages it in WrapSearch through the base
 * class's PageResults.
 */
using System;
using System.Linq;
using System.Web.Http;
using System.Collections.Generic;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.WebAPI.Controllers
{
    public class AssignmentApprovalApiController : SearchController
    {
        public IAssignment Assignement { get; set; }

        public AssignmentApprovalApiController(IAssignment assignement)
        {
            Assignement = assignement;
        }

        [HttpPut]
        public IHttpActionResult GetAssignmentApprovalList(GridServerProcessingModel searchvalues)
        {
            var request = new SearchRequest();
            request.Draw = searchvalues.Draw;
            request.Start = searchvalues.Start;
            request.Length = searchvalues.Length;
            request.Columns = searchvalues.Columns;
            request.Order = searchvalues.Order;
            request.Search = searchvalues.Search;

            // ToList materializes the list once, so it can be both filtered and counted.
            var list = Assignement.GetAssignmentApprovalList().ToList();
            var reslt = WrapSearch(Filter(list, request.Search.Value).ToList(), request);
            // Replaces the filtered count that WrapSearch stored with the unfiltered count; for
            // example, 50 rows with 8 matching yield recordsTotal 50 and recordsFiltered 8.
            reslt.recordsTotal = list.Count;

            return Ok(reslt);
        }

        [HttpGet]
        public decimal GetAssignmentApprovalListFooter()
        {
            // Sums TotalAmount over the unfiltered list, so the footer ignores the grid's search
            // text; an empty list gives 0.
            return Assignement.GetAssignmentApprovalList().Select(x => x.TotalAmount).Sum();
        }

        [HttpPost]
        public IHttpActionResult SubmitApproverNotesForAssignment(AssignmentApproverActionModel approveraction)
        {
            ResponseModel result;
            // Invalid input yields a Fail ResponseModel instead of an approver action, and either
            // way the reply is HTTP 200.
            if (ModelState.IsValid)
            {
                result = Assignement.SubmitApproverActionForAssignment(approveraction); 
            }
            else
            {
                result = new ResponseModel
                {
                    Message = ExtensionHelper.GetErrorMessages(ModelState),
                    Status = (int)Status.Fail
                };
            }
            return Ok(result);
        }

        /// <summary>
        /// Sets both counts to the size of the list it receives; the caller corrects recordsTotal
        /// afterward.
        /// </summary>
        private static AssignmentApprovalResponseModel WrapSearch(ICollection<AssignmentApprovalModel> details, SearchRequest request)
        {
            var resp = new AssignmentApprovalResponseModel();
            resp.data = PageResults<AssignmentApprovalModel>(details, request);
            resp.Draw = request.Draw;
            resp.recordsFiltered = details.Count;
            resp.recordsTotal = details.Count;
            return resp;
        }

        protected static IEnumerable<AssignmentApprovalModel> Filter(IEnumerable<AssignmentApprovalModel> results, string searchValue)
        {
            // Null or empty search text returns every row. Otherwise a row matches when the
            // trimmed text occurs, by case-sensitive ordinal Contains, in a text field, in the
            // MM/dd/yyyy date, or in TotalAmount's current-culture string; for example, "12"
            // matches 1250.00.
            if (!string.IsNullOrEmpty(searchValue))
            {
                var searchText = searchValue.Trim();

                return results.Where(p =>
                    (p.ClientName != null && p.ClientName.Contains(searchText)) ||
                    (p.StatusName != null && p.StatusName.Contains(searchText)) ||
                    (p.AccountExecutive != null && p.AccountExecutive.Contains(searchText)) ||
                    (p.AssignmentNumber != null && p.AssignmentNumber.Contains(searchText)) ||
                    (string.Format("{0:MM/dd/yyyy}", p.AssignmentDate).Contains(searchText) == true && p.AssignmentDate != null) ||
                    p.TotalAmount.ToString().Contains(searchText));
            }
            else
                return results;
        }

    }
}
