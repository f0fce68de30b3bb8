namespace JALRINEX.WebAPI.Controllers
{
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;

    /// <summary>
    /// The Loan Type Lookup controller.
    /// </summary>
    public class LoanTypeLookupController : ApiController
    {
        /// <summary>
        /// Gets or sets the LoanType.
        /// </summary>
        public ILoanType LoanType { get; set; }

        /// <summary>
        /// Loan Type constructor.
        /// </summary>
        /// <param name="loanType">ILoanType model object</param>
        public LoanTypeLookupController(ILoanType loanType)
        {
            // Web API can create this only through a dependency resolver that supplies ILoanType.
            this.LoanType = loanType;
        }

        /// <summary>
        /// API call to GET Laon type lookup.
        /// </summary>
        /// <returns>Laon type lookup model object.</returns>
        [HttpGet]
        public System.Collections.Generic.List<Models.BaseLookup> GetLoanTypeListforLookup()
        {
            // The argument is fixed at 0 for every request, and callers cannot change it.
            var list = LoanType.GetLoanTypeListForLookup(0);
            // ToList enumerates the lookup inside the action.
            return (list).ToList();
        }
    }
}
