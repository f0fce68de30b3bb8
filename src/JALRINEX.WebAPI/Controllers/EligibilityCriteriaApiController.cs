namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Eligibility Criteria controller.
    /// </summary>
    public class EligibilityCriteriaApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the EligibilityCriteria.
        /// </summary>
        public IEligibilityCriteria EligibilityCriteria { get; set; }

        /// <summary>
        /// Eligibility Criteria Constructor.
        /// </summary>
        /// <param name="eligibilityCriteria">IEligibilityCriteria model object</param>
        public EligibilityCriteriaApiController(IEligibilityCriteria eligibilityCriteria)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IEligibilityCriteria.
            this.EligibilityCriteria = eligibilityCriteria;
        }

        /// <summary>
        /// API call to GET Eligibility Criteria model based on the Id.
        /// </summary>
        /// <param name="type">the type parameter refers it is Client or Participant</param>
        /// <param name="id">Passing Client or Participant Id to get the Eligibility Criteria</param>
        /// <returns>return an object</returns>
        public EligibilityCriteriaModel GetEligibilityCriteria(int type, int id)
        {
           // There is no verb attribute, so the Get prefix routes this as HTTP GET. Both type and
           // id must appear in the query string for the action to match.
           return EligibilityCriteria.GetEligibilityCriteria(type, id);
        }

        /// <summary>
        /// TO SAVE Eligibility Criteria model.
        /// </summary>
        /// <param name="model">EligibilityCriteriaModel model</param>
        /// <returns>return an object</returns>
        [HttpPost]
        public IHttpActionResult SaveEligibilityCriteria(EligibilityCriteriaModel model)
        {
            if (ModelState.IsValid)
            {
                // SaveEligiblityCriteria runs only when the body bound and passed its data
                // annotations.
                return (Ok(EligibilityCriteria.SaveEligiblityCriteria(model)));
            }

            // Invalid input also returns HTTP 200, with Status set to Fail.
            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }
    }
}
