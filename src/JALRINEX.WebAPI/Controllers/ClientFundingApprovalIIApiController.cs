/*
 * Handles second-level approval of client funding through the injected IClientFunding service: the
 * GET lists fundings awaiting this level, and the POST submits a batch of per-item approval
 * models.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientFundingApprovalIIController : ApiController
    {
        public IClientFunding ClientFunding { get; set; }

        public ClientFundingApprovalIIController(IClientFunding clientFunding)
        {
            ClientFunding = clientFunding;
        }

        [HttpGet]
        public List<ClientFundingApprovalModel> GetFundsforApprovalII()
        {
            return ClientFunding.GetFundingforApprovalII().ToList();
        }

        [HttpPost]
        public IHttpActionResult Post(IEnumerable<ClientFundingApprovalIIModel> model)
        {
            // ModelState covers the whole posted collection, so one invalid item returns a Fail
            // response and no items are sent to FundingApprovalII.
            if (ModelState.IsValid)
                return Ok(ClientFunding.FundingApprovalII(model));
            return Ok(new ResponseModel()
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (int)Status.Fail
            });
        }
    }
}
