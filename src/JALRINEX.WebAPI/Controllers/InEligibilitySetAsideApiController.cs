namespace JALRINEX.WebAPI.Controllers
{
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Ineligible SetAside controller.
    /// </summary>
    public class InEligibilitySetAsideApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the InEligibleSetAside.
        /// </summary>
        private IInEligibleSetAside InEligibleSetAside { get; set; }

        /// <summary>
        /// Ineligible Set Aside constructor.
        /// </summary>
        /// <param name="inEligibleSetAside">IInEligibleSetAside model object</param>
        public InEligibilitySetAsideApiController(IInEligibleSetAside inEligibleSetAside)
        {
            // The property is private, so it is set only here, and Web API needs a dependency
            // resolver to call this constructor.
            this.InEligibleSetAside = inEligibleSetAside;
        }

        /// <summary>
        /// To save Ineligible set aside model.
        /// </summary>
        /// <param name="model">InEligibleSetAsideModel model</param>
        /// <returns>return an object</returns>
        [HttpPost]
        public IHttpActionResult SaveInEligibleSetAside(InEligibleSetAsideModel model)
        {
            if (ModelState.IsValid)
            {
                // Save runs only when ModelState reports no binding or validation errors.
                return (Ok(InEligibleSetAside.Save(model)));
            }

            // Invalid input returns HTTP 200 with Status set to Fail.
            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }

        /// <summary>
        /// Api call to GET InEligibleSetAsideList.
        /// </summary>
        /// <param name="clientId">int clientId</param>
        /// <returns>InEligibleSetAsideModel object</returns>
        [HttpGet]
        public System.Collections.Generic.List<InEligibleSetAsideModel> GetInEligibleSetAsideList(int clientId)
        {
            var list = InEligibleSetAside.GetInEligibleSetAsideList(clientId);

            // clientId comes from the query string. ToList enumerates before returning, so any
            // deferred query runs inside the action.
            return list.ToList();
        }

        /// <summary>
        /// API call to DELETE IneligibleSetAside model.
        /// </summary>
        /// <param name="model">InEligibleSetAsideModel model.</param>
        /// <returns>Response Model.</returns>
        [HttpDelete]
        public IHttpActionResult Delete(InEligibleSetAsideModel model)
        {
            // Complex parameters bind from the body even for DELETE, so the request must carry the
            // model, and only its Id is read.
            return Ok(InEligibleSetAside.Delete(model.Id));
        }
    }
}
