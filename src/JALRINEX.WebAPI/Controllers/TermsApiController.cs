/*
 * Exposes terms over HTTP for listing, looking up one term's discount and saving, with each action
 * passing its input straight to the ITerms instance given to the constructor.
 */
namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;

    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of Terms Setup.
    /// </summary>
    public class TermsApiController : ApiController
    {
        public ITerms Terms { get; set; }

        public TermsApiController(ITerms terms)
        {
            Terms = terms;
        }

        /// <summary>
        /// API call to GET list of TermsModel.
        /// </summary>
        /// <returns>List of TermsModel</returns>
        [HttpGet]
        public List<TermsModel> GetTermsList()
        {
            return Terms.GetTermsList().ToList();
        }

        /// <summary>
        /// Returns the nullable discount from ITerms without change, so a null result reaches the
        /// caller as is.
        /// </summary>
        [HttpGet]
        public decimal? GetDiscountForTerm(int TermId)
        {
            return Terms.GetDiscountForTerm(TermId);
        }

        [HttpPost]
        public IHttpActionResult SaveTerms(TermsModel model)
        {
            // An invalid model never reaches ITerms, yet the response is still HTTP 200 with a
            // Fail status and the model-state error messages, so callers must check Status.
            if (ModelState.IsValid)
            {
                return (Ok(Terms.Save(model)));
            }

            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }
    }
}
