/*
 * Sets or clears online access for a batch of client contacts. The posted list of
 * ContactEmailSetupModel is validated as a whole and, if valid, passed in one call to
 * IClientContact.SelectorDeselectOnlineAccess.
 */
using JALRINEX.Business;
using JALRINEX.Repository;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using JALRINEX.Common;
using System.Web.Http.Cors;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientContactOnlineAccessApiController : ApiController
    {
        public IClientContact ClientContact { get; set; }

        public ClientContactOnlineAccessApiController(IClientContact clientContact)
        {
            ClientContact = clientContact;
        }
        [HttpPost]
        public IHttpActionResult SelectorDeselectOnlineAccess(IEnumerable<ContactEmailSetupModel> emailModel)
        {
            // If any entry in the list fails validation, the whole batch is rejected and nothing
            // is passed on. The rejection still comes back as 200 OK, with a Fail status and the
            // collected ModelState messages.
            if (ModelState.IsValid)
            {
                return Ok(ClientContact.SelectorDeselectOnlineAccess(emailModel));
            }
            else
            {
                return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
            }
        }
    }
}
