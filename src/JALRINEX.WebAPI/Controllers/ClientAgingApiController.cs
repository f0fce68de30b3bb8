/*
 * Supplies client aging data through the injected IIneligibleInvoice service: first the customer
 * names for a client, then the customer aging rows for a client as of a date.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientAgingApiController : ApiController
    {
        public IIneligibleInvoice IneligibleInvoice { get; set; }

        public ClientAgingApiController(IIneligibleInvoice ineligibleInvoice)
        {
            IneligibleInvoice = ineligibleInvoice;
        }

        [HttpGet]
        public IEnumerable<BaseLookupInt> GetCustomerNameList(int clientId)
        {
            return IneligibleInvoice.GetCustomerNameList(clientId);
        }

        [HttpPost]
        public IEnumerable<ClientAgingListModel> GetCustomerList([FromBody]ClientAgingModel model)
        {
            // Only ClientId and AsOfDate are read from the body, and a missing body would throw a
            // NullReferenceException.
            return IneligibleInvoice.GetCustomerList(model.ClientId, model.AsOfDate);
        }
    }
}
