/*
 * Lists and adds notes for a customer through the injected IMasterCustomerNotes service, which is
 * held in a private field.
 */
using System.Collections.Generic;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerNotesApiController : ApiController
    {
        IMasterCustomerNotes CustNotes;
        public CustomerNotesApiController(IMasterCustomerNotes custNotes)
        {
            CustNotes = custNotes;
        }

        [HttpGet]
        public IEnumerable<MasterCustomerNotesModel> GetCustomerNotesList(int CustomerId)
        {
            // Returns the notes for the CustomerId as the service yields them, without
            // materializing the sequence.
            return CustNotes.GetCustomerNotesList(CustomerId);
        }

        [HttpPost]
        public IHttpActionResult SubmitCustomerNotes(MasterCustomerNotesModel note)
        {
            ResponseModel result;
            // A note that fails ModelState is not passed to AddNotesForCustomer. Both outcomes end
            // in HTTP 200, and only the ResponseModel Status tells them apart.
            if (ModelState.IsValid)
            {
                result = CustNotes.AddNotesForCustomer(note);
            }
            else
            {
                result = new ResponseModel
                {
                    Message = ExtensionHelper.GetErrorMessages(ModelState),
                    Status = (int)Status.Fail
                };
            }
            return Ok(result);
        }
    }
}
