namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of Loan Type Controller.
    /// </summary>
    public class LoanTypeApiController : ApiController
    {
        /// <summary>
        /// Gets or sets loan type.
        /// </summary>
        public ILoanType LoanType { get; set; }

        /// <summary>
        /// Constructor for Loan Type Controller.
        /// </summary>
        /// <param name="loanType">ILoanType model object.</param>
        public LoanTypeApiController(ILoanType loanType)
        {
            // Web API can create this only through a dependency resolver that supplies ILoanType.
            LoanType = loanType;
        }

        /// <summary>
        /// API call to Loan Type List.
        /// </summary>
        /// <returns>List of LoanTypeModel.</returns>
        public List<LoanTypeModel> Get()
        {
            // Named Get with no attribute, so it is routed as HTTP GET by convention.
            return LoanType.GetLoanTypeList().ToList();
        }

        /// <summary>
        /// API call to SAVE LoanType.
        /// </summary>
        /// <param name="loanType">Loan type model.</param>
        /// <returns>Result Model of LoanTypeModel.</returns>
        public IHttpActionResult Post(LoanTypeModel loanType)
        {
            // Post is likewise routed as HTTP POST by its name.
            if (ModelState.IsValid)
            {
                return (Ok(LoanType.Save(loanType)));
            }

            // The failure body is a plain string sent with HTTP 200, unlike the ResponseModel used
            // by other controllers.
            return (Ok("Error Occured."));
        }
    }
}
