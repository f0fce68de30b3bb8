/*
 * Gives search controllers a shared helper that sorts and then pages an in-memory result set
 * according to a grid's SearchRequest. Because PageResults calls OrderResults first, paging always
 * applies to the sorted sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Reflection;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.WebAPI.Controllers
{
    public abstract class SearchController : ApiController
    {
        protected static IList<TDetail> PageResults<TDetail>(IEnumerable<TDetail> results,SearchRequest request) where TDetail : SearchDetail
        {
            var start = request.Start;           
            var length = request.Length;
            var orderedSummaries = OrderResults(results, request);
            // A Length of zero or less returns every row. Otherwise Start rows are skipped: for
            // example, Start 20 and Length 10 yield the 21st to 30th rows.
            return length <= 0 ? orderedSummaries.ToList() : orderedSummaries.Skip(start).Take(length).ToList(); 
        }

        private static IEnumerable<TDetail> OrderResults<TDetail>(IEnumerable<TDetail> results, SearchRequest request) where TDetail : SearchDetail
        {
            if (request.Order == null)
            {
                return results;
            }
            // Only the first sort entry is used. A null Order, or a column name that matches no
            // property of TDetail, leaves the order unchanged.
            var orderColumn = request.Order[0].Column;
            var orderDirection = request.Order[0].Dir;

            var orderByPropertyName = request.Columns[orderColumn].Data.AsPropertyName();

            var orderByProperty = typeof(TDetail).GetProperty(orderByPropertyName);
            if (orderByProperty == null)
            {
                return results;
            }

            // Only the exact value "asc" sorts ascending, and any other direction sorts
            // descending.
            if (orderDirection == "asc")
            {
                return results.OrderBy(orderByProperty.GetValue);
            }
            else
            {
                return results.OrderByDescending(orderByProperty.GetValue);
            }
        }       
    }
}
