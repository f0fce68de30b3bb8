/*
 * Saves customers for a client through the injected ICustomerDetail service, and also carries a
 * GET that runs a fixed sample search.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientCustomerApiController : ApiController
    {
        public ICustomerDetail CustomerDetail { get; set; }

        public ClientCustomerApiController(ICustomerDetail customerDetail)
        {
            this.CustomerDetail = customerDetail;
        }

        //for testing
        [HttpGet]
        public CustomerDetailModel GetCustomer()
        {
            // Builds a search model with a fixed name and country, passes it to SearchCustomer,
            // and returns that same model; the search's return value is discarded, so the response
            // holds only the model's values after SearchCustomer runs.
            var customerSearchDetails = new CustomerDetailModel();
            customerSearchDetails.CustomerName = "Test";
            customerSearchDetails.Country = "USA";
            CustomerDetail.SearchCustomer(customerSearchDetails);
            return customerSearchDetails;
        }

        [HttpPost]
        public IHttpActionResult Post(CustomerDetailModel model)
        {
            // Invalid input returns HTTP 200 with a Fail ResponseModel instead of calling
            // SaveClientCustomer.
            if (ModelState.IsValid)
                return Ok(CustomerDetail.SaveClientCustomer(model));
            return Ok(new ResponseModel()
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (int)Status.Fail
            });
        }

    }
}
