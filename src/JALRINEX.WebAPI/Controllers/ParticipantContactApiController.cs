namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// Api Controller for Participant Contact.
    /// </summary>
    public class ParticipantContactApiController : BaseApiController
    {
        /// <summary>
        /// Gets or sets the ParticipantSetup.
        /// </summary>
        public IParticipantSetup ParticipantSetup { get; set; }

        /// <summary>
        /// Constructor for Participant Contact Api Controller.
        /// </summary>
        /// <param name="participant">IParticipantSetup model object</param>
        public ParticipantContactApiController(IParticipantSetup participant)
        {
            // Derives from BaseApiController and is created through a dependency resolver that
            // supplies IParticipantSetup.
            this.ParticipantSetup = participant;
        }

        /// <summary>
        /// Api call to get list of Participant Contact.
        /// </summary>
        /// <param name="participantId">Particpant Id to get contact details</param>
        /// <returns>List of Participant Contact Model.</returns>
        [HttpGet]
        public List<ParticipantContactModel> GetParticipantContactList(int participantId)
        {
            // participantId binds from the query string. ToList runs any deferred query inside the
            // action.
            return ParticipantSetup.GetParticipantContactList(participantId).ToList();
        }

    }
}
