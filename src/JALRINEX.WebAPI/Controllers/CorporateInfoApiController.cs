namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Class of Corporate Info Controller.
    /// </summary>
    public class CorporateInfoApiController : ApiController
    {
        /// <summary>
        /// Gets or sets CorporateInfo.
        /// </summary>
        public ICorporateInfo CorporateInfo { get; set; }

        /// <summary>
        /// Constructor for CorporateInfo Controller.
        /// </summary>
        /// <param name="corporateInfo">ICorporateInfo model object.</param>
        public CorporateInfoApiController(ICorporateInfo corporateInfo)
        {
            // Web API can create this only through a dependency resolver that supplies
            // ICorporateInfo.
            CorporateInfo = corporateInfo;
        }

        /// <summary>
        /// API call to get Corporate Info model based on the Client Id.
        /// </summary>
        /// <param name="clientId">Client Id</param>
        /// <returns>ResultModel of Corporate info Model.</returns>
        public ResultModel GetCorporateInfoByClientId(int clientId)
        {
            // There is no verb attribute. The Get prefix in the name makes Web API route this as
            // HTTP GET, with clientId taken from the query string.
            return this.CorporateInfo.GetbyClientId(clientId);
        }

        /// <summary>
        /// API call to SAVE Corporate Info Model.
        /// </summary>
        /// <param name="model">Corporate info model.</param>
        /// <returns>ResultModel of CorporateInfoModel</returns>
        [HttpPost]
        public IHttpActionResult SaveCorporateInfo(CorporateInfoModel model)
        {
            if (ModelState.IsValid)
            {
                return (Ok(CorporateInfo.Save(model)));
            }

            // Invalid input is answered with HTTP 200 and a Fail ResponseModel, never with an
            // error status.
            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }
    }
}
