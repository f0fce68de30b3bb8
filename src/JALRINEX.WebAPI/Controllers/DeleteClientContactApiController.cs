namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Models;

    /// <summary>
    /// Class of Client Contact Controller.
    /// </summary>
    public class DeleteClientContactApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the ClientContact.
        /// </summary>
        public IClientContact ClientContact { get; set; }

        /// <summary>
        /// Client Contact constructor.
        /// </summary>
        /// <param name="clientContact">ClientContact model object</param>
        public DeleteClientContactApiController(IClientContact clientContact)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IClientContact.
            this.ClientContact = clientContact;
        }

        /// <summary>
        /// API call to DELETE client contact.
        /// </summary>
        /// <param name="contactIds">Client Contact Ids.</param>
        /// <returns>Response Model.</returns>
        [HttpPost]
        public IHttpActionResult DeleteClientContact(int[] contactIds)
        {
            // contactIds is an array, so it binds from the request body rather than the query
            // string, which is why this delete is sent as a POST.
            return Ok(this.ClientContact.DeleteClientContact(contactIds));
        }
    }
}
