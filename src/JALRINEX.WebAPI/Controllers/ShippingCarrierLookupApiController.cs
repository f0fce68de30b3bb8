/*
 * On GET, returns shipping carriers as lookup entries from IShippingCarrier and passes the
 * service's sequence straight to serialization. ShippingCarrierLookupController serves the same
 * data read into a List.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ShippingCarrierLookUpApiController : ApiController
    {
        public IShippingCarrier ShippingCarrier { get; set; }
        public ShippingCarrierLookUpApiController(IShippingCarrier carrier)
        {
            ShippingCarrier = carrier;
        }
        [HttpGet]
        public IEnumerable<BaseLookup> GetShippingCarrierListForLookup()
        {
            return ShippingCarrier.GetShippingCarrierListForLookup();
        }
    }
}
