/*
 * Takes a pending order update from the PUT body and returns the IOrderList.updateOrderPendingList
 * result under a 200 response.
 */
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;


namespace JALRINEX.WebAPI.Controllers
{
    public class OrderPendingUpdateReasonApiController : ApiController
    {
        public IOrderList OrderList { get; set; }

        public OrderPendingUpdateReasonApiController(IOrderList orderList)
        {
            OrderList = orderList;
        }

        [HttpPut]
        public IHttpActionResult updateOrderPendingList(OrderPendingUpdateModel OrderIds)
        {
            return Ok(OrderList.updateOrderPendingList(OrderIds));
        }

    }
}
