/*
 * Returns client orders for a customer selected by the customerName parameter, which is an int,
 * through the injected IClientOrder service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerSelectByNameApiController : ApiController
    {
        public IClientOrder ClientOrder { get; set; }

        public CustomerSelectByNameApiController(IClientOrder clientOrder)
        {
            ClientOrder = clientOrder;
        }

        [HttpGet]
        public IEnumerable<ClientOrderModel> SelectCustomerByName(int customerName)
        {

            return ClientOrder.SelectCustomerByName(customerName);
        }
    }
}
