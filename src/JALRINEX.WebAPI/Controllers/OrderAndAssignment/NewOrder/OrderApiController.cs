/*
 * Handles order entry. The POST submits a validated OrderSubmissionModel through IOrder. The PUT
 * only checks an OrderDetailModel against its validation rules and calls no service.
 */
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;


namespace JALRINEX.WebAPI.Controllers
{
    public class OrderApiController : ApiController
    {
        public IOrder Order { get; set; }

        public OrderApiController(IOrder order)
        {
            Order = order;
        }

        [HttpPost]
        public IHttpActionResult SubmitOrder(OrderSubmissionModel model)
        {
            // Both actions answer invalid input with a Status.Fail ResponseModel carrying the
            // ModelState messages, always under a 200 status.
            if (ModelState.IsValid)
            {
                return Ok(Order.SubmitOrder(model));
            }
            else
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(this.ModelState), Status = (int)Status.Fail });
            
        }

        [HttpPut]
        public IHttpActionResult ValidateOrderDetail(OrderDetailModel order)
        {
            if (ModelState.IsValid)
            {
                // Success here means only that the detail passed model validation, because nothing
                // is saved.
                return Ok(new ResponseModel { Message = "datas entered", Status = (int)Status.Success });
            }
            else
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(this.ModelState), Status = (int)Status.Fail });
        }
    }
}
