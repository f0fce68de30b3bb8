namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of industry Controller.
    /// </summary>
    public class IndustryApiController : ApiController
    {
        /// <summary>
        /// Gets or sets industry.
        /// </summary>
        public IIndustry Industry { get; set; }

        /// <summary>
        /// Constructor for industry Controller.
        /// </summary>
        /// <param name="industry">IIndustry model object.</param>
        public IndustryApiController(IIndustry industry)
        {
            // Web API can create this only through a dependency resolver that supplies IIndustry.
            Industry = industry;
        }

        // GET: api/IndustryApi
        public List<IndustryModel> Get()
        {
            // Named Get, so it is routed as HTTP GET by convention.
            return Industry.GetIndustryList().ToList();
        }

        // POST: api/IndustryApi
        public IHttpActionResult Post(IndustryModel industry)
        {
            if (ModelState.IsValid)
            {
                return (Ok(Industry.Save(industry)));
            }

            // Invalid input returns a bare string with HTTP 200, not a ResponseModel, so callers
            // get a different body shape.
            return (Ok("Error Occured."));
        }
    }
}
