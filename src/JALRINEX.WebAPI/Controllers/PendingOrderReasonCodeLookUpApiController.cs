/*
 * On GET, returns the reason code lookup entries for pending orders from IOrderList. The
 * IEnumerable the service returns is passed through to serialization as it is.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using JALRINEX.Models;
using JALRINEX.Business;

namespace JALRINEX.WebAPI.Controllers
{
    public class PendingOrderReasonCodeLookUpApiController : ApiController
    {
        public IOrderList OrderList { get; set; }
         
        public JALRINEX.Repository.IOrderListRepository Repository { get; set; }       

        public PendingOrderReasonCodeLookUpApiController(IOrderList orderList)
        {
            OrderList = orderList;
        }
        [HttpGet]
        public IEnumerable<BaseLookup> getPendingOrderReasonCodeLookUp()
        {
            return OrderList.getPendingOrderReasonCodeLookUp();
        }


    }
}
