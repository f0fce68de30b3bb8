namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of state Controller.
    /// </summary>
    public class StateApiController : ApiController
    {
        /// <summary>
        /// Gets or sets state.
        /// </summary>
        public IState State { get; set; }

        /// <summary>
        /// Constructor for state Controller.
        /// </summary>
        /// <param name="state">IState model object.</param>
        public StateApiController(IState state)
        {
            // Web API can create this only through a dependency resolver that supplies IState.
            State = state;
        }

        // GET: api/StateApi
        /// <summary>
        /// API call to get list of states.
        /// </summary>
        /// <returns>List of states.</returns>
        [HttpGet]
        public List<StateModel> GetStateList()
        {
            // ToList enumerates the list inside the action.
            return State.GetStateList().ToList();
        }

        /// <summary>
        /// API call to SAVE State Model.
        /// </summary>
        /// <param name="model">State model.</param>
        /// <returns>Result Model of StateModel</returns>
        public IHttpActionResult SaveState(StateModel model)
        {
            // There is no verb attribute and no matching name prefix, so Web API routes SaveState
            // as HTTP POST by default.
            if (ModelState.IsValid)
            {
                return (Ok(State.Save(model)));
            }

            // Invalid input returns HTTP 200 with Status set to Fail.
            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }
    }
}
