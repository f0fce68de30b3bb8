namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of BDO Lookup Controller.
    /// </summary>
    public class BDOLookupController : ApiController
    {
        /// <summary>
        /// Gets or sets BDO.
        /// </summary>
        public IBDO BDO { get; set; }

        /// <summary>
        /// Constructor for BDO lookup Controller.
        /// </summary>
        /// <param name="bDO">BDO model object.</param>
        public BDOLookupController(IBDO bDO)
        {
            // There is no parameterless constructor, so Web API can only create this controller
            // through a dependency resolver that supplies IBDO.
            this.BDO = bDO;
        }

        /// <summary>
        /// API call to Get BDO model depending upo Source Id.
        /// </summary>
        /// <param name="sourceId">Source id of BDO.</param>
        /// <returns>BDO model depending upo Source Id.</returns>
        [HttpGet]
        public List<BaseLookup> GetBDObySourceId(int sourceId)
        {
            // sourceId is a simple type, so it binds from the query string. ToList runs any
            // deferred query before the response is written.
            return BDO.GetBDObySourceId(sourceId).ToList();
        }
    }
}
