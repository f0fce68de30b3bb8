/*
 * Adds a note to a customer on POST and lists a customer's notes on GET through
 * IMasterCustomerNotes.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class MasterCustomerNotesApiController : ApiController
    {
        public IMasterCustomerNotes Notes { get; set; }
        public MasterCustomerNotesApiController(IMasterCustomerNotes notes)
        {
            Notes = notes;
        }
        [System.Web.Http.HttpPost]
        public IHttpActionResult AddNotesForCustomer(MasterCustomerNotesModel note)
        {
            var responseModel = new ResponseModel();
            // Only a valid model reaches AddNotesForCustomer. Otherwise the empty ResponseModel
            // created above is filled with ExtensionHelper's ModelState messages and Status.Fail,
            // and it is still returned with 200 OK.
            if(ModelState.IsValid)
            {
                responseModel = Notes.AddNotesForCustomer(note);
            }
            else
            {
                responseModel.Message = ExtensionHelper.GetErrorMessages(ModelState);
                responseModel.Status = (int)Status.Fail;
            }
            return Ok(responseModel);
            
        }
        [System.Web.Http.HttpGet]
        public IEnumerable<MasterCustomerNotesModel> GetCustomerNotesList(int CustomerId)
        {
            return Notes.GetCustomerNotesList(CustomerId);
        }
    }
}
