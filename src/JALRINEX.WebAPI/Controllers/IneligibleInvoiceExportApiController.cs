/*
 * Holds an injected IIneligibleInvoice but defines no actions, so it exposes no endpoints of its
 * own.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class IneligibleInvoiceExportApiController : ApiController
    {
        public IIneligibleInvoice IneligibleInvoice { get; set; }
        public IneligibleInvoiceExportApiController(IIneligibleInvoice ineligibleInvoice)
        {
            IneligibleInvoice = ineligibleInvoice;
        }
    }
}
