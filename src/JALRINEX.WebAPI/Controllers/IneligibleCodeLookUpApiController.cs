#region 

using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Supplies the lookup of ineligible codes used as reasons for ineligibility.
    /// </summary>
    public class IneligibleCodeLookUpApiController : ApiController
    {
        #region Properies

        public IIneligibleCode IneligibleCode { get; set; }

        #endregion

        #region Constructor
        public IneligibleCodeLookUpApiController(IIneligibleCode ineligibleCode)
        {
            IneligibleCode = ineligibleCode;
        }
        #endregion

        #region Methods

        /// <summary>
        /// User Get the Lookup to get the IneligibleCode/Reason for ineligibility.
        /// </summary>
        /// <returns>IEnumerable<BaseLookupInt>: Returns the lookup for the Ineligible Code.</returns>
        [HttpGet]
        public IEnumerable<BaseLookupInt> GetIneligibleCodeLookup()
        {
            // Returns BaseLookupInt, not the BaseLookup type used by the other lookups.
            return IneligibleCode.GetIneligibleCodeLookup();
        }
        #endregion
    }
}
