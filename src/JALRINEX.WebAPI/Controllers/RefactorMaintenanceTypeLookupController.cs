/*
 * On GET, returns the refactor maintenance type lookup entries for a given user id from
 * IRefactorMaintenance. The id is passed through unchanged, so what it selects is decided by the
 * service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class RefactorMaintenanceTypeLookupController : ApiController
    {
        public IRefactorMaintenance RefactorMaintenance { get; set; }
        public RefactorMaintenanceTypeLookupController(IRefactorMaintenance refactorMaintenance)
        {
            RefactorMaintenance = refactorMaintenance;
        }
        [HttpGet]
        public IEnumerable<BaseLookup> GetRefactorMaintenanceTypeLookup(int userId)
        {
            return RefactorMaintenance.GetLookupForRefactorMaintenanceType(userId);
        }
    }
    
}
