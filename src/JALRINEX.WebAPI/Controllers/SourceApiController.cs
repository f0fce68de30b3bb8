namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of Source Controller.
    /// </summary>
    public class SourceApiController : ApiController
    {
        /// <summary>
        /// Gets or sets Source.
        /// </summary>
        public ISource Source { get; set; }

        /// <summary>
        /// Constructor for Source Controller.
        /// </summary>
        /// <param name="source">ISource model object.</param>
        public SourceApiController(ISource source)
        {
            // Web API can create this only through a dependency resolver that supplies ISource.
            Source = source;
        }

        // GET: api/SourceApi
        /// <summary>
        /// API call to Get Source List.
        /// </summary>
        /// <returns>List of Source Model.</returns>
        [HttpGet]
        public List<SourceModel> GetSourceList()
        {
            // ToList enumerates the list inside the action.
            return Source.GetSourceList().ToList();
        }

        /// <summary>
        /// API call to SAVE Source Model.
        /// </summary>
        /// <param name="model">source model.</param>
        /// <returns>Result Model of SourceModel.</returns>
        [HttpPost]
        public IHttpActionResult SaveSource(SourceModel model)
        {
            if (ModelState.IsValid)
            {
                // Save runs only when ModelState is valid.
                return (Ok(Source.Save(model)));
            }

            // Invalid input returns the bare string "Fail" with HTTP 200, not a ResponseModel.
            return (Ok("Fail"));
        }
    }
}
