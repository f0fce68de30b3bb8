/*
 * Returns the order history related status lookup from IOrderList as given, without copying it
 * into a list.
 */
using System.Collections.Generic;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;


namespace JALRINEX.WebAPI.Controllers
{
    public class OrderHistoryRelatedStatusLookupApiController : ApiController
    {
        public IOrderList OrderList { get; set; }

        public OrderHistoryRelatedStatusLookupApiController(IOrderList orderList)
        {
            OrderList = orderList;
        }

        [HttpGet]
        public IEnumerable<BaseLookup> getOrderHistoryRelatedStatusLookUp()
        {
            return  OrderList.getOrderHistoryRelatedStatusLookUp();
        }
    }
}
