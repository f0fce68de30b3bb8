namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Master Client Setup controller.
    /// </summary>
    public class MasterClientSetupApiController : BaseApiController
    {
        /// <summary>
        /// Gets or sets the MasterClientSetup.
        /// </summary>
        public IMasterClientSetup MasterClientSetup { get; set; }

        /// <summary>
        /// Constructor for Master Client Setup Controller.
        /// </summary>
        /// <param name="masterClientSetup">IMasterClientSetup model object.</param>
        public MasterClientSetupApiController(IMasterClientSetup masterClientSetup)
        {
            // Derives from BaseApiController and is created through a dependency resolver that
            // supplies IMasterClientSetup.
            this.MasterClientSetup = masterClientSetup;
        }

        /// <summary>
        /// To Get Master Client Setup model based on the client id.
        /// </summary>
        /// <param name="clientId">Client Id.</param>
        /// <returns>ResultModel of Master Client Setup Model.</returns>
        public ResultModel GetMasterClientSetupByClientId(int clientId)
        {
            // There is no verb attribute, so the Get prefix routes this as HTTP GET, with clientId
            // taken from the query string.
            return MasterClientSetup.GetMasterClientSetupByClientId(clientId);
        }

        /// <summary>
        /// API call to SAVE Master Client Setup Model.
        /// </summary>
        /// <param name="model">Master Client Setup model.</param>
        /// <returns>Result Model of MasterClientSetupModel</returns>
        [HttpPost]
        public IHttpActionResult SaveMasterClientSetup(MasterClientSetupModel model)
        {
            if (ModelState.IsValid)
            {
                return (Ok(MasterClientSetup.Save(model)));
            }

            // Invalid input returns HTTP 200 with Status set to Fail.
            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }

        /// <summary>
        /// To Save Data for Ineligible Amount and Set Aside Amount.
        /// </summary>
        /// <param name="model">Master Client Setup model.</param>
        [HttpPut]
        public void SaveIneligibleSetAside(MasterClientSetupModel model)
        {
            // A void action makes Web API answer 204 No Content, so the caller gets no result
            // body. An exception from the update surfaces only as a server error.
            MasterClientSetup.UpdateMasterClientSetup(model);
        }
    }
}
