namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Owner Info Controller.
    /// </summary>
    public class OwnerInfoGetApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the OwnerInfo.
        /// </summary>
        private IOwnerInfo OwnerInfo { get; set; }

        /// <summary>
        /// Constructor for Owner Info Controller.
        /// </summary>
        /// <param name="ownerInfo">IOwnerInfo model object.</param>
        public OwnerInfoGetApiController(IOwnerInfo ownerInfo)
        {
            // The property is private and set only here, so a dependency resolver must supply
            // IOwnerInfo.
            this.OwnerInfo = ownerInfo;
        }

        /// <summary>
        /// To Get Owner Info Model.
        /// </summary>
        /// <param name="id">int id for Owner Info</param>
        /// <returns>OwnerInfoModel.</returns>
        [HttpGet]
        public OwnerInfoModel GetOwnerInfo(int id)
        {
            // id binds from the query string. A null result is sent as JSON null with HTTP 200.
            return OwnerInfo.GetOwnerInfo(id);
        }
    }
}
