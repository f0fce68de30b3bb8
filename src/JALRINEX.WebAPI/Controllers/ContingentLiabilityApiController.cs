/*
 * Drives the contingent liability queue. A GET supplies the liability type lookup, a PUT pages the
 * queue for a grid, and a POST passes a ContingentLiabilityApprovalModel to IContingentLiability.
 * Unlike the order grids, the whole queue is fetched and the free-text search is applied here by
 * Filter before WrapSearch pages it.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ContingentLiabilityApiController : SearchController
    {
        public IContingentLiability ContingentLiability { get; set; }
        public ContingentLiabilityApiController(IContingentLiability _contingentLiability)
        {
            ContingentLiability = _contingentLiability;
        }

        [HttpGet]
        public IEnumerable<BaseLookup> getLiabilityTypeLookUp()
        {
            return ContingentLiability.getLiabilityTypeLookUp();
        }

        [HttpPut]
        public IHttpActionResult getContingentQueueList(GridServerProcessingModel searchvalues)
        {
            var request = new GridServerProcess.SearchRequest();
            request.Draw = searchvalues.Draw;
            request.Start = searchvalues.Start;
            request.Length = searchvalues.Length;
            request.Columns = searchvalues.Columns;
            request.Order = searchvalues.Order;
            request.Search = searchvalues.Search;
            var allQueue = ContingentLiability.getContingentQueueList().ToList();
            var QueueList = Filter(allQueue, request.Search.Value)
                        .ToList();
            var mainResponse = WrapSearch(QueueList, request);
            // recordsTotal is overwritten with the unfiltered count after WrapSearch set it to the
            // filtered one. For 50 queue rows of which 7 match, recordsTotal is 50 and
            // recordsFiltered is 7.
            mainResponse.recordsTotal = allQueue.Count;

            return Ok(mainResponse);

        }
        private static ContingentLiabilityQueueResponseModel WrapSearch(ICollection<ContingentLiabilityQueueModel> details, GridServerProcess.SearchRequest request)
        {
            var response = new ContingentLiabilityQueueResponseModel();
            response.data = PageResults(details, request);
            response.Draw = request.Draw;
            response.recordsFiltered = details.Count;
            response.recordsTotal = details.Count;
            return response;
        }
        [HttpPost]
        public ResponseModel ContingentLiabilityApproval(ContingentLiabilityApprovalModel cont)
        {
            return ContingentLiability.ContingentLiabilityApproval(cont);
        }
        /// <summary>
        /// Keeps rows where a text field, or a date or amount rendered as text, contains the
        /// trimmed search value. Dates use MM/dd/yyyy. Matching is case-sensitive, so " North "
        /// becomes "North" and matches ClientName "North Branch" but not "north branch".
        /// </summary>
        protected static IEnumerable<ContingentLiabilityQueueModel> Filter(IEnumerable<ContingentLiabilityQueueModel> results, string searchValue)
        {
            // A value of only spaces passes this check but trims to an empty string. Contains
            // matches that in any string, so every row with a non-null text field is kept.
            if (searchValue != "" && searchValue !=null)
            {
                string searchText = searchValue.Trim();
                return results.Where(p =>
                                        (p.ClientName != null && p.ClientName.Contains(searchText))
                                     || (p.Beneficiary != null && p.Beneficiary.Contains(searchText))
                                     || (p.ControlNumber != null && p.ControlNumber.Contains(searchText))
                                     || (string.Format("{0:MM/dd/yyyy}", p.IssueDate).Contains(searchText) && p.IssueDate != null)
                                     || (p.LiabilityAmount.ToString().Contains(searchText) && p.LiabilityAmount != null)
                                     || (p.TotalFee.ToString().Contains(searchText) && p.TotalFee != null)
                                     || (string.Format("{0:MM/dd/yyyy}", p.ExpirationDate).Contains(searchText) && p.ExpirationDate != null)
                                     || (p.CreatedByName != null && p.CreatedByName.Contains(searchText)));
            }
            else
            {
                return results;
            }
        }

    }
}
