/*
 * Serves transaction reporting. GETs return lookups and the fee and subtype data for a type id. A
 * PUT runs the filtered report and wraps the rows for the grid with the base class PageResults. A
 * POST reverses a validated transaction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.WebAPI.Controllers
{
    public class TransactionReportApiController : SearchController
    {
        public ITransactionReport TransactionReport { get; set; }

        public TransactionReportApiController(ITransactionReport transactionReport)
        {
            TransactionReport = transactionReport;
        }

        [HttpGet]
        public ResultModel GetTransactionReportLookUp()
        {
            return TransactionReport.GetTransactionReportLookUp();
        }

        /// <summary>
        /// This report read uses PUT, so the filter comes from the request body rather than the
        /// query string.
        /// </summary>
        [HttpPut]
        public IHttpActionResult GetTransactionReport(TransactionFilterModel reportFilter)
        {
            // Only the six grid fields go into the SearchRequest, and the whole filter goes to the
            // report call. reportFilter is read without a null check.
            var searchRequest = new SearchRequest();
            searchRequest.Draw = reportFilter.Draw;
            searchRequest.Start = reportFilter.Start;
            searchRequest.Length = reportFilter.Length;
            searchRequest.Columns = reportFilter.Columns;
            searchRequest.Order = reportFilter.Order;
            searchRequest.Search = reportFilter.Search;

            // ToList gives WrapSearch the ICollection whose Count it reads.
            var data = WrapSearch(TransactionReport.GetTransactionReport(reportFilter).ToList(), searchRequest);
            return Ok(data);
        }

        private static TransactionListResponseModel WrapSearch(ICollection<TransactionListModel> details, SearchRequest request)
        {
            TransactionListResponseModel responseModel = new TransactionListResponseModel();

            responseModel.data = PageResults(details, request);
            responseModel.Draw = request.Draw;
            // recordsFiltered and recordsTotal share the list count, so they are always equal.
            responseModel.recordsFiltered = details.Count;
            responseModel.recordsTotal = details.Count;

            return responseModel;
        }

        /// <summary>
        /// typeId binds from the query string, and the service result is returned as given.
        /// </summary>
        [HttpGet]
        public ResultModel GetTransactionFeeandSubType(int typeId)
        {
            return TransactionReport.GetTransactionFeeandSubType(typeId);
        }

        [HttpPost]
        public IHttpActionResult ReverseTransaction(TransactionReversalModel data)
        {
            ResponseModel result;
            // A reversal reaches the service only after validation passes. Otherwise a Status.Fail
            // ResponseModel with the ModelState messages is returned, and both outcomes come back
            // with a 200 status.
            if (ModelState.IsValid)
            {
                result = TransactionReport.ReverseTransaction(data);
            }
            else
            {
                result = new ResponseModel()
                {
                    Message = ExtensionHelper.GetErrorMessages(this.ModelState),
                    Status = (int)Status.Fail
                };
            }

            return Ok(result);
        }

    }
}
