namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// LoadSuffixdetails.
    /// </summary>
    public class OwnerInfoLookupController : ApiController
    {
        /// <summary>
        /// Gets or sets OwnerInfo.
        /// </summary>
        public IOwnerInfo OwnerInfo { get; set; }

        /// <summary>
        /// Constructor for Owner Info Lookup Controller.
        /// </summary>
        /// <param name="ownerInfo">IOwnerInfo model object.</param>
        public OwnerInfoLookupController(IOwnerInfo ownerInfo)
        {
            // Web API can create this only through a dependency resolver that supplies IOwnerInfo.
            OwnerInfo = ownerInfo;
        }

        /// <summary>
        /// A GET endpoint for the suffix lookup. ToList enumerates the lookup inside the action.
        /// </summary>
        [HttpGet]
        public List<BaseLookup> LoadSuffix()
        {
            return OwnerInfo.GetSuffixList().ToList();
        }
    }
}
