/*
 * Exposes funding approval data. GET returns the funding approval model from the service, while
 * the POST and PUT actions validate a client or participant funding approval model and report the
 * outcome as a ResponseModel.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
	public class FundingApprovalApiController : ApiController
    {
		public IFundingApproval FundingApproval { get; set; }

        public FundingApprovalApiController(IFundingApproval fundingApproval)
        {
            FundingApproval = fundingApproval;
        }

        [HttpGet]
        public FundingApprovalModel GetFundingApprovalList()
        {
            return FundingApproval.GetFundingApprovalList();
        }

        [HttpPost]
        public IHttpActionResult Post(ClientFundingApprovalIIModel model)
		{
            // Both outcomes return HTTP 200, so callers must read Status in the body, Success or
            // Fail. On Fail, Message holds the collected model-state errors.
            if (ModelState.IsValid)
            {
                return Ok(new ResponseModel { Message = "Success", Status = (int)Status.Success });
            }
            else
            {
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });
            }
        }

        /// <summary>
        /// The HttpPut attribute routes this action, so clients must send PUT for the participant
        /// variant.
        /// </summary>
        [HttpPut]
        public IHttpActionResult PostParticipantFundingApproval(ParticipantFundingApprovalIIModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(new ResponseModel { Message = "Success", Status = (int)Status.Success });
            }
            else
            {
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });
            }
        }
    }
}
