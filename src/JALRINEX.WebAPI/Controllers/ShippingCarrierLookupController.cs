/*
 * On GET, returns shipping carriers as BaseLookup entries. It calls the same IShippingCarrier
 * method as ShippingCarrierLookUpApiController but reads the result into a List first.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ShippingCarrierLookupController : ApiController
    {
        public IShippingCarrier Carrier { get; set; }
        public ShippingCarrierLookupController(IShippingCarrier carrier)
        {
            Carrier = carrier;
        }
        [HttpGet]
        public List<BaseLookup> GetShippingCarrierListforLookup()
        {
            return Carrier.GetShippingCarrierListForLookup().ToList();
        }
    }
}
