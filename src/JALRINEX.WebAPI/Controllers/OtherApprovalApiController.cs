/*
 * Lists client transfers awaiting final approval on GET and approves or deletes one on POST, both
 * through the injected approval service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class OtherApprovalApiController : ApiController
    {
        public IApproval Approval;
        public OtherApprovalApiController(IApproval approval)
        {
            Approval = approval;
        }

        [HttpGet]
        //Generate Final Client Transfer  Approval Page
        public List<ClientTransferListModel> GetClientTransferList()
        {
            return Approval.GetClientTransferList().ToList();
        }

        [HttpPost]
        //Update Data 
        public IHttpActionResult AppOrDelClientTransfer(OtherApprovalUpdateModel rec)
        {
            // The posted record goes to the service without model validation, and whatever the
            // service returns is sent back with status 200.
            return Ok(Approval.AppOrDelClientTransfer(rec));
        }
    }
}
