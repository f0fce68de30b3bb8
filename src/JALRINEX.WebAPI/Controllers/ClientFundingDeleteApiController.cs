/*
 * Deletes a client funding record, posted as a ClientFundDeleteModel, through IClientFunding.
 */
using JALRINEX.Common;
using JALRINEX.Business;
using JALRINEX.Models;
using System.Linq.Expressions;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientFundingDeleteApiController : ApiController
    {
        public IClientFunding ClientFunding { get; set; }
        public ClientFundingDeleteApiController(IClientFunding clientFunding)
        {
            ClientFunding = clientFunding;
        }

        [HttpPost]
        public IHttpActionResult DelClientFund(ClientFundDeleteModel rec)
        {
            // Both outcomes return 200 OK. A failed validation is signalled by an error Status and
            // the model-state messages in the body, and no delete is attempted.
            if (ModelState.IsValid)
            {
                return Ok(ClientFunding.DeleteClientFund(rec));
            }
            else
            {
                return Ok(new ResponseModel()
                {
                    Message = ModelState.GetErrorMessages(),
                    Status = (int)ResponseCode.Error
                });
            }
        }
    }
}
