/*
 * Lists the invoices tied to one assignment, passing the AssignmentId value straight to the
 * injected IAssignment service and returning its sequence as is.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class AssignmentInvoiceListApiController : ApiController
    {
        public IAssignment Assignement { get; set; }

        public AssignmentInvoiceListApiController(IAssignment assignement)
        {
            Assignement = assignement;
        }

        [HttpGet]
        public IEnumerable<InvoiceModel> GetInvoicesForAssignment(int AssignmentId)
        {
            return Assignement.GetInvoicesForAssignment(AssignmentId);
        }
    }
}
