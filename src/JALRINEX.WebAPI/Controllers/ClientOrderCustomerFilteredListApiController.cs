/*
 * Serves a paged customer order grid from one POST action. The posted search model is used twice:
 * its paging, sorting and search fields are copied into a SearchRequest, while the whole model
 * goes to the injected IClientOrder service as the filter. WrapSearch then pages the fetched list
 * with the PageResults helper from the base SearchController and adds the counts and the echoed
 * draw value.
 */
#region 

using JALRINEX.Models;
using JALRINEX.Business;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models.GridServerProcess;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientOrderCustomerFilteredListApiController : SearchController
    {
        #region Properties

        public IClientOrder ClientOrder { get; set; }

        #endregion

        #region Constructor
        public ClientOrderCustomerFilteredListApiController(IClientOrder clientOrder)
        {
            ClientOrder = clientOrder;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Get all the orders for the Customer Lite screen
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetCustomerFilteredList(ClientOrderCustomerFilteredModel searchvalues)
        {
            // Only these grid fields are passed on to PageResults; the other filter values in the
            // search model are left to the service query.
            var request = new SearchRequest()
            {
                Draw = searchvalues.Draw,
                Start = searchvalues.Start,
                Length = searchvalues.Length,
                Columns = searchvalues.Columns,
                Order = searchvalues.Order,
                Search = searchvalues.Search
            };

            // ToList materialises the service result so WrapSearch can read Count and page the
            // same list.
            var data = WrapSearch(ClientOrder.GetCustomerFilteredList(searchvalues).ToList(), request);

            return Ok(data);
        }

        /// <summary>
        /// Filter result
        /// </summary>
        /// <param name="details">Result to be filterd</param>
        private static ClientOrderCustomerFilteredResponseModel WrapSearch(ICollection<ClientOrderModel> details, SearchRequest request)
        {
            // Both counts are the full length of the fetched list, not the page size; for example,
            // 57 rows with Length 10 report 57 in each. Draw is returned unchanged so the grid can
            // match this reply to its request.
            return new ClientOrderCustomerFilteredResponseModel
            {
                data = PageResults(details, request),
                Draw = request.Draw,
                recordsFiltered = details.Count,
                recordsTotal = details.Count
            };
        }
        #endregion
    }
}
