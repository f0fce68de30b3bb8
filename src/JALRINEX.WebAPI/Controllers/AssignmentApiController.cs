/*
 * Accepts assignment submissions and fetches single assignments, delegating both to the injected
 * IAssignment service; invalid submissions never reach the service.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class AssignmentApiController : ApiController
    {
        public IAssignment Assignement { get; set; }

        public AssignmentApiController(IAssignment assignement)
        {
            Assignement = assignement;
        }

        [HttpPost]
        public IHttpActionResult SubmitAssignment(AssignmentModel Assignementdata)
        {
            // Validation failures still return HTTP 200, so callers must read Status, set to Fail,
            // and Message, which is built from all ModelState errors.
            if (ModelState.IsValid)
                return Ok(Assignement.SubmitAssignment(Assignementdata));
            return Ok(new ResponseModel()
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (int)Status.Fail
            });
        }

        [HttpGet]
        public AssignmentModel GetAssignmentById(int AssignmentId,string screenAccessbility)
        {
            // screenAccessbility is passed through unchanged for the service to interpret.
            return Assignement.GetAssignmentById(AssignmentId, screenAccessbility);
        }
    }
}
