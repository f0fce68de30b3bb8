namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of state lookup Controller.
    /// </summary>
    public class StateLookupController : ApiController
    {
        /// <summary>
        /// Gets or sets state.
        /// </summary>
        public IState State { get; set; }

        /// <summary>
        /// Constructor for state lookup Controller.
        /// </summary>
        /// <param name="state">IState model object.</param>
        public StateLookupController(IState state)
        {
            // Web API can create this only through a dependency resolver that supplies IState.
            State = state;
        }

        // GET: api/StateLookup
        /// <summary>
        /// API call to Get list of States for Lookup.
        /// </summary>
        /// <returns>List of States for lookup.</returns>
        [HttpGet]
        public IEnumerable<BaseLookup> GetStateListforLookup()
        {
            // The sequence is returned without ToList, so a deferred one is enumerated by the
            // serializer after this method returns.
            return State.GetStatesForLookup();
        }
    }
}
