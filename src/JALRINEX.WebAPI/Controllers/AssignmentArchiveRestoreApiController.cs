using JALRINEX.Business;
using JALRINEX.Models;
using log4net;
using System.Web.Http;
namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Restore is exposed as a PUT, so the ids arrive in the request body as RestoreModel.
    /// </summary>
    public class AssignmentArchiveRestoreApiController : ApiController
    {
        public IAssignmentArchiveList ArchiveList { get; set; }
        public IAssignment Assignement { get; set; }

        public AssignmentArchiveRestoreApiController(IAssignmentArchiveList archiveList, IAssignment assignement)
        {
            ArchiveList = archiveList;
            Assignement = assignement;
        }

        /// <summary>
        /// <para>restoreAssignmentsArchiveList method will restore the archived assignments based on 
        /// list of assignments ids which are passed from UI</para>
        /// </summary>
        /// <param name="AssignmentsIds"></param>
        /// <returns></returns>
        [HttpPut]
        public IHttpActionResult restoreAssignmentsArchiveList(RestoreModel AssignmentsIds)
        {
            // ModelState is not checked; whatever the business layer returns is sent with 200.
            return Ok(ArchiveList.restoreAssignmentsArchiveList(AssignmentsIds));
        }

    }
}
