/*
 * Offers a GET that updates the email flag of one contact through IMasterCustomerContacts. The
 * resulting ResponseModel is returned wrapped in 200 OK.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Net.Http;
using System.Net.Mail;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ContactEmailUpdateApiController : ApiController
    {
        public IMasterCustomerContacts contacts;
        public ContactEmailUpdateApiController(IMasterCustomerContacts masterCustomerContacts)
        {
            contacts = masterCustomerContacts;
        }

        /// <summary>
        /// Every GET to this action performs the update, and ContactId is passed on without
        /// validation.
        /// </summary>
        [System.Web.Http.HttpGet]
        public IHttpActionResult UpdateEmailFlagForContact(int ContactId)
        {
            ResponseModel responseModel = contacts.UpdateEmailFlagForContact(ContactId);
            return Ok(responseModel);
        }
    }
}
