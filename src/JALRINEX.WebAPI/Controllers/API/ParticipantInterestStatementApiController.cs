/*
 * Returns the participant interest statement list for search criteria read from the query string.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Net.Http;
using System.Web.Http;
using static JALRINEX.Models.ReportParameters;


namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantInterestStatementApiController : ApiController
    {
        public IParticipantList ParticipantList { get; set; }
        public ParticipantInterestStatementApiController(JALRINEX.Business.ParticipantList participantList)
        {
            ParticipantList = participantList;
        }

        [HttpGet]
        public IHttpActionResult GetParticipantInterestStatementList([FromUri] ParticipantInterestStatementSearchModel interestsearch)
        {
            // Invalid criteria still get HTTP 200, with Status Fail and the model-state errors in
            // Message.
            if (ModelState.IsValid)
            {
                return Ok(ParticipantList.GetParticipantInterestStatementList(interestsearch));
            }
            else
            {
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(ModelState), Status = (int)Status.Fail });
            }
        }             

    } 
}
