namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of BDO Controller.
    /// </summary>
    public class BDOApiController : ApiController
    {
        /// <summary>
        /// Gets or sets BDO.
        /// </summary>
        public IBDO BDO { get; set; }

        /// <summary>
        /// Constructor for BDO Controller.
        /// </summary>
        /// <param name="bdo">IBDO model object.</param>
        public BDOApiController(IBDO bdo)
        {
            // No parameterless constructor exists, so Web API needs a dependency resolver that
            // supplies IBDO.
            BDO = bdo;
        }

        /// <summary>
        /// API call to Get List of BDO.
        /// </summary>
        /// <returns>List of BDO.</returns>
        [HttpGet]
        public List<BDOModel> GetBDOList()
        {
            // ToList enumerates the result here, so any deferred query runs inside the action, not
            // during serialization.
            return BDO.GetBDOList().ToList();
        }

        /// <summary>
        /// API call to SAVE BDO Model.
        /// </summary>
        /// <param name="model">BDOModel model.</param>
        /// <returns>Result Model of BDOModel.</returns>
        [HttpPost]
        public IHttpActionResult SaveBDO(BDOModel model)
        {
            // Always answers HTTP 200; the outcome is carried in the result of Save, not in the
            // status code.
            return (Ok(BDO.Save(model)));
        }
    }
}
