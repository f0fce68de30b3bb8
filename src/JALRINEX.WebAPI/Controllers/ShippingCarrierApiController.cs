/*
 * Lists shipping carriers on GET and saves a carrier on POST through IShippingCarrier, following
 * the same pattern as ChargeBackCodeApiController.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ShippingCarrierApiController : ApiController
    {
        public IShippingCarrier ShippingCarrier { get; set; }
        public ShippingCarrierApiController(IShippingCarrier carrier)
        {
            ShippingCarrier = carrier;
        }
        [HttpGet]
        public  List<ShippingCarrierModel> GetShippingCarrierList()
        {
            return ShippingCarrier.GetShippingCarrierList().ToList();
        }
        [HttpPost]
        public IHttpActionResult SaveShippingCarrier(ShippingCarrierModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(ShippingCarrier.Save(model));
            }
            else
            {
                // A model that fails validation is not saved. The action still answers 200 OK,
                // with the string "Fail" as the body.
                return Ok("Fail");
            }
        }
    }
}
