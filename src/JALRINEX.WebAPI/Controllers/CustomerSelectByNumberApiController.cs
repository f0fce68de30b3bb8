/*
 * Returns client orders for a customer selected by customerId, through the injected IClientOrder
 * service, and returns its sequence unchanged.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerSelectByNumberApiController : ApiController
    {
        public IClientOrder ClientOrder { get; set; }

        public CustomerSelectByNumberApiController(IClientOrder clientOrder)
        {
            ClientOrder = clientOrder;
        }

        [HttpGet]
        public IEnumerable<ClientOrderModel> SelectCustomerByNumber(int customerId)
        {
            return ClientOrder.SelectCustomerByNumber(customerId);
        }
    }
}
