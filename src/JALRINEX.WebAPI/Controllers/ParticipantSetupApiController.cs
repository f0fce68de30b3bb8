namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// The Participant Setup controller.
    /// </summary>
    public class ParticipantSetupApiController : BaseApiController
    {
        /// <summary>
        /// Gets or sets the ParticipantSetup.
        /// </summary>
        public IParticipantSetup ParticipantSetup { get; set; }

        /// <summary>
        /// Particpant Setup constructor.
        /// </summary>
        /// <param name="participant">IParticipantSetup model object</param>
        public ParticipantSetupApiController(IParticipantSetup participant)
        {
            // Web API can create this only through a dependency resolver that supplies
            // IParticipantSetup.
            this.ParticipantSetup = participant;
        }

        /// <summary>
        /// API call to Save participant.
        /// </summary>
        /// <param name="model">ParticipantSetupModel model.</param>
        /// <returns>Result Model of ParticipantSetupModel.</returns>
        [HttpPost]
        public IHttpActionResult Save(ParticipantSetupModel model)
        {
            if (ModelState.IsValid)
            {
                // Save runs only when the body passed binding and validation.
                return (Ok(ParticipantSetup.Save(model)));
            }

            // Invalid input returns HTTP 200 with Status set to Fail.
            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }

        /// <summary>
        /// API call to Check field for participant.
        /// </summary>
        /// <param name="model">ParticipantContactModel model object</param>
        /// <returns>return an object</returns>
        [HttpPut]
        public IHttpActionResult CheckConctactsfields(ParticipantContactModel model)
        {
            // This only validates and stores nothing. The PUT reports whether the data annotations
            // on the contact pass.
            if (ModelState.IsValid)
            {
                return (Ok(new ResponseModel { Message = "All Ok", Status = (int)Status.Success }));
            }

            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }

        /// <summary>
        /// GET by participantId from the query string. Whatever GetParticipantById yields is
        /// returned with HTTP 200, including null.
        /// </summary>
        [HttpGet]
        public ParticipantModel GetParticipantById(int participantId)
        {
            return ParticipantSetup.GetParticipantById(participantId);
        }
    }
}
