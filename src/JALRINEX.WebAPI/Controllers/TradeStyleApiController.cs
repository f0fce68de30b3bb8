namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of Trade Style Controller.
    /// </summary>
    public class TradeStyleApiController : BaseApiController
    {
        public ICorporateInfo CorporateInfo { get; set; }

        /// <summary>
        /// Derives from BaseApiController and is created through a dependency resolver that
        /// supplies ICorporateInfo.
        /// </summary>
        public TradeStyleApiController(ICorporateInfo corporateInfo)
        {
            CorporateInfo = corporateInfo;
        }

        /// <summary>
        /// API call to GET list of Trade Style.
        /// </summary>
        /// <returns>List of TradeStyleModel.</returns>
        [HttpGet]
        public List<TradeStyleModel> GetTradeStyleInfoList(int corporateInfoId)
        {
            // corporateInfoId binds from the query string. ToList enumerates the list inside the
            // action.
            return CorporateInfo.GetTradeStyleList(corporateInfoId).ToList();
        }
    }
}
