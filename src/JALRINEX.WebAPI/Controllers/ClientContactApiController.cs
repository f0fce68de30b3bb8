/*
 * Exposes a client's contact data over HTTP by passing each request to the injected IClientContact
 * service. The update actions check ModelState first. When validation fails they still answer 200
 * OK, with a ResponseModel carrying the error messages and the Fail status, so callers must read
 * Status rather than the HTTP code.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientContactApiController : ApiController
    {
        public IClientContact ClientContact { get; set; }

        public ClientContactApiController(IClientContact clientContact)
        {
            ClientContact = clientContact;
        }

        /// <summary>
        /// clientId is a simple type, so Web API binds it from the query string.
        /// </summary>
        [HttpGet]
        public ClientContactSetupModel GetClientContactList(int clientId)
        {
            return ClientContact.GetClientContactList(clientId);
        }

        [HttpPut]
        public IHttpActionResult SaveClientContact(ClientContactModel clientContact)
        {
            if (ModelState.IsValid)
            {
                return Ok(ClientContact.Save(clientContact));
            }

            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
        }


        /// <summary>
        /// Explicit routes give the two POST actions, which take the same parameter type, their own
        /// distinct URLs.
        /// </summary>
        [Route("api/ClientContactApi/SelectorDeselectEmail")]
        [HttpPost]
        public IHttpActionResult SelectorDeselectEmail(IEnumerable<ContactEmailSetupModel> emailModel)
        {
            if (ModelState.IsValid)
            {
                return Ok(ClientContact.SelectorDeselectEmail(emailModel));
            }
            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
           
        }

        [Route("api/ClientContactApi/SelectorDeselectCreditEmail")]
        [HttpPost]
        public IHttpActionResult SelectorDeselectCreditEmail(IEnumerable<ContactEmailSetupModel> emailModel)
        {
            if (ModelState.IsValid)
            {
                return Ok(ClientContact.SelectorDeselectCreditEmail(emailModel));
            }
            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
          
        }
    }
}
