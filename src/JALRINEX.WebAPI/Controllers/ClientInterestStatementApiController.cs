/*
 * Returns the client interest statement list for search values bound from the query string, after
 * model validation.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientInterestStatementApiController : ApiController
    {
        public IClientList ClientList { get; set; }
       public ClientInterestStatementApiController(IClientList clientList)
        {
            ClientList = clientList;
        }

       [HttpGet]
       public IHttpActionResult GetClientInterestStatementList([FromUri]InterestStatementSearchModel interestsearch)
       {
           if (ModelState.IsValid)
           {
               var clientlist = ClientList.GetClientInterestStatementList(interestsearch);
               return Ok(clientlist);
           }
           else
           {
               // Validation failures come back as status 200 with a Fail ResponseModel instead of
               // the list, so the client must check the shape of the body.
               return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });

           }
       }
    }
}
