/*
 * Backs on-account cash approval through IClientOnAccountCash. A GET returns the approval list
 * model, a POST with a filter body returns matching on-account cash rows, and the approve and
 * delete actions change cash records. Approve and delete share one pattern: a valid ApprovalModel
 * goes to the service and its ResponseModel is returned. An invalid one gets ModelState error text
 * and Status.Fail, and both cases answer 200 OK.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using JALRINEX.Models;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Repository;

namespace JALRINEX.WebAPI.Controllers
{
    public class OnAccountCashApprovalApiController : ApiController
    {
        public IClientOnAccountCash OnAccountCash;
        public OnAccountCashApprovalApiController(IClientOnAccountCash onAccountCash)
        {
                OnAccountCash = onAccountCash;
        }
        [HttpGet]       
        public ClientOnAccountCashApproveLiteModel GetOnAccountCashApprovalList()
        {
          return OnAccountCash.GetOnAccountCashApprovalList();
        }
        
        /// <summary>
        /// The Route attribute gives this action its own fixed path, separate from the conventional
        /// controller route.
        /// </summary>
        [Route("api/OnAccountCashApprovalApi/ApproveNonFactoredCash")]
        [HttpPost]
        public IHttpActionResult ApproveNonFactoredCash(ApprovalModel approvalModel)
        {
            var responseModel = new ResponseModel();
            if (ModelState.IsValid)
            {
                responseModel = OnAccountCash.ApproveNonFactoredCash(approvalModel);
            }
            else
            {// some error occurred while saving - return message
                responseModel.Message = ExtensionHelper.GetErrorMessages(ModelState);
                responseModel.Status = (int)Status.Fail;
            }
            return Ok(responseModel);    
        }
        /// <summary>
        /// Deletion is exposed as PUT and takes the same ApprovalModel as approval, differing only
        /// in the service method it calls.
        /// </summary>
        [HttpPut]
        public IHttpActionResult DeleteNonFactoredCash(ApprovalModel approvalModel)
        {
            var responseModel = new ResponseModel();
            if (ModelState.IsValid)
            {
                responseModel = OnAccountCash.DeleteNonFactoredCash(approvalModel);
            }
            else
            {// some error occurred while saving - return message
                responseModel.Message = ExtensionHelper.GetErrorMessages(ModelState);
                responseModel.Status = (int)Status.Fail;
            }
            return Ok(responseModel);
        }

        [Route("api/OnAccountCashApprovalApi/GetOnAccountCashList")]
        [HttpPost]
        public IEnumerable<OnAccountCashApprovalModel> GetOnAccountCashList(OnAccountCashLiteModel model)
        {
            return OnAccountCash.GetOnAccountCashList(model);
        }
    }
}
