/*
 * Saves a note and lists the notes history for a record, both through INotesHistory. A save is
 * refused with a Fail response when model validation fails.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Collections;
using JALRINEX.Models;
using JALRINEX.Business;
using JALRINEX.Common;

namespace JALRINEX.WebAPI.Controllers
{
    public class NotesApiController : ApiController
    {
        //dependency injection
        public INotesHistory Noteshistory;
        public NotesApiController(INotesHistory noteshistory)
        {
            Noteshistory = noteshistory;
        }

        //save notes
        public IHttpActionResult SaveNotes(NotesHistoryModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(Noteshistory.SaveNotes(model));
            }

            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
        }

        //get list of notes
        public IEnumerable<NotesHistoryListModel> GetNotesHistoryList(int TypeId, int TypeValue)
        {
            // TypeId and TypeValue are simple values bound from the URI and passed to the service
            // unchanged.
            return Noteshistory.GetNotesHistoryList(TypeId, TypeValue);
        }
    }
}
