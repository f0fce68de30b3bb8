/*
 * Returns a client's aging invoice list. It unpacks ClientId and AsOfDate from the posted
 * ClientAgingModel and passes them to IIneligibleInvoice.GetInvoiceList, returning whatever list
 * that call gives.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientAgingInvoiceApiController : ApiController
    {
        public IIneligibleInvoice IneligibleInvoice { get; set; }
        public ClientAgingInvoiceApiController(IIneligibleInvoice ineligibleInvoice)
        {
            IneligibleInvoice = ineligibleInvoice;
        }
        [HttpPost]
        public IEnumerable<ClientAgingListModel> GetInvoiceList(ClientAgingModel model)
        {
            return IneligibleInvoice.GetInvoiceList(model.ClientId, model.AsOfDate);
        }
    }
}
