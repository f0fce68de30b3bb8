namespace JALRINEX.WebAPI.Controllers
{
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;

    /// <summary>
    /// The sub loan setup controller.
    /// </summary>
    public class MinimumInterestFeeTypeLookupController : ApiController
    {
        /// <summary>
        /// Gets or sets the SubLoanSetup.
        /// </summary>
        public ISubLoanSetup SubLoanSetup { get; set; }

        /// <summary>
        /// sub loan setup constructor.
        /// </summary>
        /// <param name="subLoanSetup">ISubLoanSetup model object</param>
        public MinimumInterestFeeTypeLookupController(ISubLoanSetup subLoanSetup)
        {
            // Web API can create this only through a dependency resolver that supplies
            // ISubLoanSetup.
            this.SubLoanSetup = subLoanSetup;
        }

        /// <summary>
        /// API call to GET Minimum Interest Fee type lookup.
        /// </summary>
        /// <returns>Minimum Interest Fee type lookup list.</returns>
        [HttpGet]
        public System.Collections.Generic.List<Models.BaseLookup> GetMinimumInterestFeeTypeLookup()
        {
            var list = SubLoanSetup.GetMinimumInterestFeeTypeLookup();
            // ToList enumerates inside the action, so a deferred query fails here and not during
            // serialization.
            return (list).ToList();
        }
    }
}
