/*
 * Saves a customer contact on POST and lists a customer's contacts on GET through
 * IMasterCustomerContacts. A valid model goes to SaveContact and its ResponseModel is returned. An
 * invalid one skips the service and gets a fresh ResponseModel with ExtensionHelper's ModelState
 * messages and Status.Fail. The status code is 200 OK either way, so clients must read Status.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class MasterCustomerContactsApiController : ApiController
    {
        public IMasterCustomerContacts contacts;
        public MasterCustomerContactsApiController(IMasterCustomerContacts masterCustomerContacts)
        {
            contacts = masterCustomerContacts;
        }
        [System.Web.Http.HttpPost]
        public IHttpActionResult SaveContact(MasterCustomerContactsModel contact)
        {
            var responseModel = new ResponseModel();
            if (ModelState.IsValid)
            {
                responseModel = contacts.SaveContact(contact);
            }
            else
            {// some error occurred while saving - return message
                responseModel.Message = ExtensionHelper.GetErrorMessages(ModelState);
                responseModel.Status = (int)Status.Fail;
            }
            return Ok(responseModel);
        }
        [System.Web.Http.HttpGet]
        public IEnumerable<MasterCustomerContactsModel> GetCustomerContactsList(int CustomerId)
        {
            return contacts.GetCustomerContactsList(CustomerId);
        }

    }
}
