/*
 * Handles first-level approval of client funding through the injected IClientFunding service: the
 * GET lists fundings awaiting this level, and the POST approves those named in an ApprovalModel.
 * Web API routes by the class name, ClientFundingApprovalI, not by the file name.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientFundingApprovalIController : ApiController
    {
        public IClientFunding ClientFunding { get; set; }

        public ClientFundingApprovalIController(IClientFunding clientFunding)
        {
            ClientFunding = clientFunding;
        }

        [HttpGet]
        public List<ClientFundingApprovalModel> GetFundingforApprovalI()
        {
            return ClientFunding.GetFundingforApprovalI().ToList();
        }

        [HttpPost]
        public IHttpActionResult Post(ApprovalModel model)
        {
            // Invalid models get HTTP 200 with a Fail status rather than reaching ApproveFundingI.
            if (ModelState.IsValid)
                return Ok(ClientFunding.ApproveFundingI(model));
            return Ok(new ResponseModel()
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (int)Status.Fail
            });
        }
    }
}
