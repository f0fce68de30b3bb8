namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of UnderWriter Controller.
    /// </summary>
    public class UnderWriterApiController : ApiController
    {
        /// <summary>
        /// Gets or sets UnderWriter.
        /// </summary>
        public IUnderWriter UnderWriter { get; set; }

        /// <summary>
        /// Constructor for UnderWriter Controller.
        /// </summary>
        /// <param name="underWriter">IUnderWriter model object.</param>
        public UnderWriterApiController(IUnderWriter underWriter)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IUnderWriter.
            UnderWriter = underWriter;
        }

        /// <summary>
        /// API call to Get List of UnderWriter.
        /// </summary>
        /// <returns>List of UnderWriter.</returns>
        [HttpGet]
        public List<UnderWriterModel> GetUnderWriterList()
        {
            // ToList runs any deferred query inside the action.
            return UnderWriter.GetUnderWriterList().ToList();
        }

        /// <summary>
        /// API call to SAVE UnderWriter Model.
        /// </summary>
        /// <param name="model">UnderWriterModel model.</param>
        /// <returns>Result Model of UnderWriterModel.</returns>
        [HttpPost]
        public IHttpActionResult SaveUnderWriter(UnderWriterModel model)
        {
            // Always answers HTTP 200, and the outcome is carried in the result of Save.
            return (Ok(UnderWriter.Save(model)));
        }
    }
}
