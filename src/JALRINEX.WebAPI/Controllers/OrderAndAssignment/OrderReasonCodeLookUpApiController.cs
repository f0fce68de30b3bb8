/*
 * Returns the order reason code lookup from IOrderList.
 */
using System.Collections.Generic;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Repository;


namespace JALRINEX.WebAPI.Controllers
{
    public class OrderReasonCodeLookUpApiController : ApiController
    {
        public IOrderList OrderList { get; set; }
        public IOrderListRepository Repository { get; set; }

        public OrderReasonCodeLookUpApiController(IOrderList orderList)
        {
            OrderList = orderList;
        }

        [HttpGet]
        public IEnumerable<BaseLookup> getOrderReasonCodeLookUp()
        {
            // The result is returned as given, without the ToList copy that the list controllers
            // make.
            return  OrderList.getOrderReasonCodeLookUp();
        }
    }
}
