/*
 * Lists participant transfers awaiting final approval on GET and approves or deletes one on POST,
 * both through the injected approval service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
 
namespace JALRINEX.WebAPI.Controllers
{
    public class ParticipantTransferApprovalApiController : ApiController
    {
        public IApproval Approval;
        public ParticipantTransferApprovalApiController(IApproval approval)
        {
            Approval = approval;
        }

        [HttpGet]
        //Generate Final ParticipantTransfer  Approval Page
        public List<ParticipantApprovalModel> GetParticipantApprovalList()
        {
            return Approval.GetParticipantApprovalList().ToList();
        }

        [HttpPost]
        //Update Data 
        public IHttpActionResult AppOrDelParticipantTransfer(OtherApprovalUpdateModel rec)
        {                        
            // The posted OtherApprovalUpdateModel, the same type used for client transfers, goes
            // to the service without validation, and its result is returned with status 200.
            return Ok(Approval.AppOrDelParticipantTransfer(rec));
        }
    }
}
