/*
 * Gives the client aging screen two filtered lists from IIneligibleInvoice. A POST returns the
 * client-level aging list, and a PUT returns the invoice list for the same ClientAgingModel
 * filter, which is the query the aging export also runs.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientAgingFilteredApiController : ApiController
    {
        public IIneligibleInvoice IneligibleInvoice { get; set; }
        public ClientAgingFilteredApiController(IIneligibleInvoice ineligibleInvoice)
        {
            IneligibleInvoice = ineligibleInvoice;
        }
        [HttpPost]
        public IEnumerable<ClientAgingListModel> GetClientAgingListOnFilter(ClientAgingModel ClientAging)
        {
            return IneligibleInvoice.GetClientAgingListOnFilter(ClientAging);
        }
        [HttpPut]
        public IEnumerable<ClientAgingListModel> GetInvoiceListOnClientAgingFilter(ClientAgingModel ClientAging)
        {
            return IneligibleInvoice.GetInvoiceListOnClientAgingFilter(ClientAging);
        }
       
    }
}
