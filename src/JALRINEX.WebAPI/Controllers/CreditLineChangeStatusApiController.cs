/*
 * Reports credit line change batch statuses and asks for a CopyFileFromSFTP run, both through
 * IRefactorMaintenance. The GET returns the status list as a List. The POST passes the bound
 * BatchProcessModel on and wraps whatever CopyFileFromSFTP returns in 200 OK, without checking
 * ModelState.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using JALRINEX.Models;
using JALRINEX.Business;
using JALRINEX.Repository;

namespace JALRINEX.WebAPI.Controllers
{
    public class CreditLineChangeStatusApiController : ApiController
    {
        public IRefactorMaintenance Status { get; set; }
        public CreditLineChangeStatusApiController(IRefactorMaintenance status)
        {
            Status = status;
        }
       
        [HttpGet]
        public List<BatchProcessModel> GetCreditLineChangeStatus()
        {
            return Status.GetCreditLineChangeStatus().ToList();
           
        }

        
        #region "Credit Line Change Status CopyFileFromSFTP"

        [HttpPost]
        public IHttpActionResult CopyFileFromSFTP(BatchProcessModel batchprocess)
        {
            return Ok(Status.CopyFileFromSFTP(batchprocess));
        }

        #endregion
    }
}
