/*
 * Serves over GET the assignment-number lookup produced by the injected IAssignment service's
 * GetNonSubmittedAssignmentNumberLookup, returning the service's list unchanged.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Security;

namespace JALRINEX.WebAPI.Controllers
{
    public class AssignmentNumberNonSubmittedLookUpApiController : ApiController
    {
        //dependency injection
        public IAssignment Assignement { get; set; }
        public AssignmentNumberNonSubmittedLookUpApiController(IAssignment assignement)
        {
            Assignement = assignement;
        }
        //Get NonSubmitted Assignment Number Lookup
        [HttpGet]
        public IEnumerable<BaseLookup> GetNonSubmittedAssignmentNumberLookup()
        {
            return Assignement.GetNonSubmittedAssignmentNumberLookup();
        }
    }
}
