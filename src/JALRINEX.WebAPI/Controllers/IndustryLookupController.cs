namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Industry Lookup controller.
    /// </summary>
    public class IndustryLookupController : ApiController
    {
        /// <summary>
        /// Gets or sets the Industry.
        /// </summary>
        public IIndustry Industry { get; set; }

        /// <summary>
        /// Industry Lookup constructor.
        /// </summary>
        /// <param name="industry">IIndustry model object</param>
        public IndustryLookupController(IIndustry industry)
        {
            // Web API can create this only through a dependency resolver that supplies IIndustry.
            this.Industry = industry;
        }

        /// <summary>
        /// API Call to get details of industry.
        /// </summary>
        /// <returns>Industry lookup model object.</returns>
        [HttpGet]
        public List<BaseLookup> GetIndustryListforLookup()
        {
            // ToList enumerates the lookup inside the action, so errors from a deferred query
            // surface here.
            return Industry.GetIndustryListForLookup().ToList();
        }
    }
}
