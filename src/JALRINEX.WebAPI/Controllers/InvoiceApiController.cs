/*
 * Inserts invoices on HTTP PUT after model validation and deletes them by id on HTTP GET, both
 * through the injected invoice service.
 */
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
namespace JALRINEX.WebAPI.Controllers
{
    public class InvoiceApiController : ApiController
    {
        public IInvoice Invoice { get; set; }
        public InvoiceApiController(IInvoice invoice)
        {
            this.Invoice = invoice;
        }


        [HttpPut]
        public IHttpActionResult InsertInvoice(InvoiceModel Invoicedata)
        {

            if (ModelState.IsValid)
            {
                return Ok(Invoice.InsertInvoice(Invoicedata));
            }
            else
            {
                // An invalid invoice is answered with status 200 and a Fail ResponseModel carrying
                // the model-state messages, not with an error status.
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });

            }
            
        }

        [HttpGet]
        public ResponseModel DeleteInvoice(int InvoiceId)
        {
            return Invoice.DeleteInvoice(InvoiceId);
        }
    }
}
