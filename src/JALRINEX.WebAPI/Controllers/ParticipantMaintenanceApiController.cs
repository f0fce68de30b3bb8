/*
 * Saves participant maintenance data on HTTP POST: a valid model goes to the injected participant
 * maintenance service's Save, and its result is returned with status 200.
 */
namespace JALRINEX.WebAPI.Controllers
{
    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    using System.Web.Http;
    
    public class ParticipantMaintenanceApiController : ApiController
    {
        /// <summary>
        /// Held in a private field behind a public property, so the service can also be replaced
        /// after construction.
        /// </summary>
        private IParticipantMaintenance participantMaintenance;
        
        public IParticipantMaintenance ParticipantMaintenance
        {
            get
            {
                return participantMaintenance;
            }
            set
            {
                participantMaintenance = value;
            }
        }
        
        public ParticipantMaintenanceApiController(IParticipantMaintenance participantMaintenance)
        {
            this.ParticipantMaintenance = participantMaintenance;
        }
        
        [HttpPost]
        public IHttpActionResult SaveParticipantMaintenance(ParticipantMaintenanceModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(ParticipantMaintenance.Save(model));
            }
            else
            {
                // When validation fails, Save is never called; the caller gets status 200 with a
                // Fail ResponseModel listing the model-state errors.
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });
            }
        }
    }
}
