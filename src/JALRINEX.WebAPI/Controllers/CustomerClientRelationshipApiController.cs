/*
 * Reads, checks and saves customer-client relationships through the injected
 * ICustomerClientRelationship service, and offers a validation-only endpoint for contact data.
 * Saves run ModelState validation first, and failures come back as HTTP 200 with a Fail status.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerClientRelationshipApiController : ApiController
    {
        public ICustomerClientRelationship CustClientRelationship { get; set; }

        public CustomerClientRelationshipApiController(ICustomerClientRelationship custClientRelationship)
        {
            CustClientRelationship = custClientRelationship;
        }

        [HttpGet]
        public CustomerClientRelationshipModel GetCustBillingAndCreditInsuranceInfo(int customerId)
        {
            return CustClientRelationship.GetCustBillingAndCreditInsuranceInfo(customerId);
        }

        [HttpGet]
        public bool CheckCustomerClientRelationshipExists(int clientId, int customerId)
        {
            // Returns the service's existence check for the client and customer pair as a bare
            // boolean.
            return CustClientRelationship.CheckCustomerClientRelationshipExists(clientId, customerId);
        }

        [HttpPost]
        public IHttpActionResult SaveCustClientRelationship(CustomerClientRelationshipModel model)
        {
            // An invalid model skips SaveCustClientRelationship entirely.
            if (ModelState.IsValid)
                return Ok(CustClientRelationship.SaveCustClientRelationship(model));
            return Ok(new ResponseModel()
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (int)Status.Fail
            });
        }

        [HttpPut]
        public IHttpActionResult ValidateContact(CustomerContactModel model)
        {
            // Only runs model validation. A valid contact yields a Success ResponseModel with a
            // fixed message and nothing is stored, while an invalid one yields Fail with the
            // ModelState messages.
            if (ModelState.IsValid)
            {
                return Ok(new ResponseModel()
                {
                    Message = "datas entered",
                    Status = (int)Status.Success
                });
            }
            return Ok(new ResponseModel()
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (int)Status.Fail
            });
        }
    }
}
