namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of Source Lookup Controller.
    /// </summary>
    public class SourceLookupController : ApiController
    {
        /// <summary>
        /// Gets or sets Source.
        /// </summary>
        public ISource Source { get; set; }

        /// <summary>
        /// Constructor for Source lookup Controller.
        /// </summary>
        /// <param name="source">ISource model object.</param>
        public SourceLookupController(ISource source)
        {
            // Web API can create this only through a dependency resolver that supplies ISource.
            Source = source;
        }

        // GET: api/SourceLookup
        /// <summary>
        /// API call to Get Source List for Lookup.
        /// </summary>
        /// <returns>List of Source for lookup.</returns>
        [HttpGet]
        public List<BaseLookup> GetSourceListForLookup()
        {
            // ToList enumerates the lookup here, so errors from a deferred query surface inside
            // the action rather than during serialization.
            return Source.GetSourceListForLookup().ToList();
        }
    }
}
