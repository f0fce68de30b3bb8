/*
 * Returns the details of one assignment by id, delegating to the injected IAssignment service and
 * returning its ResultModel unchanged.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class AssignmentDetailApiController : ApiController
    {
        public IAssignment Assignement { get; set; }

        public AssignmentDetailApiController(IAssignment assignement)
        {
            Assignement = assignement;
        }

        [HttpGet]
        public ResultModel GetAssignmentDetail(int assignmentId)
        {
            return Assignement.GetAssignmentDetails(assignmentId);
        }
    }
}
