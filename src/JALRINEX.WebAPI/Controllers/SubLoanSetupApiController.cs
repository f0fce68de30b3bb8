namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The sub loan setup controller.
    /// </summary>
    public class SubLoanSetupApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the subLoanSetup.
        /// </summary>
        public ISubLoanSetup SubLoanSetup { get; set; }

        /// <summary>
        /// sub Loan setup constructor.
        /// </summary>
        /// <param name="subLoanSetup">ISubLoanSetup model object</param>
        public SubLoanSetupApiController(ISubLoanSetup subLoanSetup)
        {
            this.SubLoanSetup = subLoanSetup;
        }

        /// <summary>
        /// There is no verb attribute, so the Get prefix routes this as HTTP GET, with id taken
        /// from the query string.
        /// </summary>
        public ResultModel GetSubLoanSetupById(int id)
        {
            return SubLoanSetup.GetSubloanSetupbyId(id);

        }

        /// <summary>
        /// There is no attribute or verb prefix, so Web API treats this as HTTP POST and binds the
        /// model from the body.
        /// </summary>
        public IHttpActionResult SaveSubLoanSetup(SubLoanSetupModel model)
        {
            if (ModelState.IsValid)
            {
                return (Ok(SubLoanSetup.Save(model)));
            }

            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }
    }
}
