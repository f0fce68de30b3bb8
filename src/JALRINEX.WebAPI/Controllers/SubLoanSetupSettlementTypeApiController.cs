namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The sub loan setup controller.
    /// </summary>
    public class SubLoanSetupSettlementTypeApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the SubLoanSetup.
        /// </summary>
        public ISubLoanSetup SubLoanSetup { get; set; }

        /// <summary>
        /// sub loan setup constructor.
        /// </summary>
        /// <param name="subLoanSetup">ISubLoanSetup model object</param>
        public SubLoanSetupSettlementTypeApiController(ISubLoanSetup subLoanSetup)
        {
            // Web API can create this only through a dependency resolver that supplies
            // ISubLoanSetup.
            this.SubLoanSetup = subLoanSetup;
        }

        /// <summary>
        /// Here we are returning the Sub Loan Setup Date Lookup.
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public SubLoanSetupDateLookupModel GetSubLoanSetupDateLookup()
        {
            // Takes no parameters and returns a single SubLoanSetupDateLookupModel, not a list.
            return SubLoanSetup.GetSubLoanSetupDateLookup();
        }

        /// <summary>
        /// API call to validate sub loan setup date model.
        /// </summary>
        /// <param name="model">SubLoanSetupDateModel model.</param>
        /// <returns>Response Model.</returns>
        [HttpPost]
        public IHttpActionResult Post(SubLoanSetupDateModel model)
        {
            // This only validates and saves nothing. Success means the date model passed its data
            // annotations.
            if (ModelState.IsValid)
            {
                return (Ok(new ResponseModel { Message = "Success", Status = (int)Status.Success }));
            }

            // Fail is also sent with HTTP 200.
            return (Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }
    }
}
