/*
 * Gives derived search controllers a shared helper that sorts typed search results by the grid
 * column a request selects, resolving the sort property by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models.GridServerProcess;
using JALRINEX.Repository;

namespace JALRINEX.WebAPI.Controllers
{
	public abstract class SearchController2 : ApiController
	{
        protected static IList<TDetail> PageResults<TDetail>(IEnumerable<TDetail> results, SearchRequest request)
           where TDetail : SearchDetail
        {
            return OrderResults(results, request).ToList();
        }

        private static IEnumerable<TDetail> OrderResults<TDetail>(IEnumerable<TDetail> results, SearchRequest request)
            where TDetail : SearchDetail
        {
            // With no Order array, the input comes back unsorted. When the array is present it
            // must have at least one entry, of which only the first is used, and that entry's
            // Column must be a valid index into Columns. The input also comes back unsorted when
            // no property of that name exists.
            if (request.Order == null) return results;

            var orderColumn = request.Order[0].Column;
            var dir = request.Order[0].Dir;

            var name = request.Columns[orderColumn].Data.AsPropertyName();
            var orderByProperty = typeof(TDetail).GetProperty(name);
            if (orderByProperty == null) return results;

            // Only the exact string "asc" sorts ascending; any other Dir sorts descending. For
            // example, Order[0] with Column 2 and Dir "desc" sorts by the property named from
            // Columns[2].Data in descending order, and ties keep their input order.
            return dir == "asc" ?
                results.OrderBy(orderByProperty.GetValue) :
                results.OrderByDescending(orderByProperty.GetValue);
        }
    }
}
