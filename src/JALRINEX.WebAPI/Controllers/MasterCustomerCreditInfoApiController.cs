/*
 * Updates a customer's credit information on POST through IMasterCustomerCreditInfo. ModelState is
 * checked first: a valid model's ResponseModel comes from CustomerCreditInfoUpdate, while an
 * invalid one gets the binding error text and Status.Fail without reaching the service. Either way
 * the HTTP status is 200 OK, so clients must read Status.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{ 
    public class MasterCustomerCreditInfoApiController : ApiController
    {
        public IMasterCustomerCreditInfo CreditInfo { get; set; }

        public MasterCustomerCreditInfoApiController(IMasterCustomerCreditInfo crinfo)
        {
            CreditInfo = crinfo;
        }


        [System.Web.Http.HttpPost]

        public IHttpActionResult CustomerCreditInfoUpdate(MasterCustomerCreditInformationModel cust)
        {
            var responseModel = new ResponseModel();
            if (ModelState.IsValid)
            {
                responseModel = CreditInfo.CustomerCreditInfoUpdate(cust);
            }
            else
            {// some error occurred while saving - return message
                responseModel.Message = ExtensionHelper.GetErrorMessages(ModelState);
                responseModel.Status = (int)Status.Fail;
            }
            return Ok(responseModel);
        }


    }
}
