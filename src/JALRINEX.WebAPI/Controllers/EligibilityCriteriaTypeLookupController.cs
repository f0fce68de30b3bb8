namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// It is use to load lookup of criteria type
    /// </summary>
    public class EligibilityCriteriaTypeLookupController : ApiController
    {
        /// <summary>
        /// Gets or sets the EligibilityCriteria.
        /// </summary>
        public IEligibilityCriteria EligibilityCriteria { get; set; }

        /// <summary>
        /// EligibilityCriteriaTypeLookupController constructor
        /// </summary>
        /// <param name="eligibilityCriteria">IEligibilityCriteria model object</param>
        public EligibilityCriteriaTypeLookupController(IEligibilityCriteria eligibilityCriteria)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IEligibilityCriteria.
            this.EligibilityCriteria = eligibilityCriteria;
        }

        /// <summary>
        /// To load eligibility criteria TYPE for lookup.
        /// </summary>
        /// <returns>Eligibility Criteria Type lookup List</returns>
        [HttpGet]
        public List<BaseLookup> LoadEligibilityCriteriaType()
        {
            // ToList enumerates the criteria types inside the action.
            return EligibilityCriteria.GetEligibilityCriteriaTypes().ToList();
        }

        /// <summary>
        /// API call to validate eligibility criteria model.
        /// </summary>
        /// <param name="model">EligibilityCriteriaModel model.</param>
        /// <returns>Response Model.</returns>
        [HttpPost]
        public IHttpActionResult Post(EligibilityCriteriaModel model)
        {
            // This only validates: nothing is saved or passed to EligibilityCriteria. Success just
            // means the data annotations on the model passed.
            if (ModelState.IsValid)
            {
                // Success and Fail are both sent with HTTP 200, so callers must branch on Status.
                return (Ok(new ResponseModel { Message = "Success", Status = (int)Status.Success }));
            }

            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }
    }
}
