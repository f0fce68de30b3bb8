using JALRINEX.Business;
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
            if (ModelState.IsValid)
            {
                return Ok(new ResponseModel { Message = "Success", Status = 1 });
            }
            else
            {
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = 0 });
            }
        }

        [HttpPut]
        public IHttpActionResult PostParticipantFundingApproval(ParticipantFundingApprovalIIModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(new ResponseModel { Message = "Success", Status = 1 });
            }
            else
            {
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = 0 });
            }
        }
    }
}
