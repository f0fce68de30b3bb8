/*
 * Saves and loads client maintenance records through the injected IClientMaintenance service.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientMaintenanceApiController : ApiController
    {
        public IClientMaintenance ClientMaintenance { get; set; }

        public ClientMaintenanceApiController(IClientMaintenance clientMaintenance)
        {
            ClientMaintenance = clientMaintenance;
        }

        [HttpPost]
        public IHttpActionResult Post(ClientMaintenanceModel model)
        {
            // Only a model that passes ModelState reaches Save; otherwise the caller receives HTTP
            // 200 with a Fail ResponseModel listing the validation messages.
            if (ModelState.IsValid)
                return Ok(ClientMaintenance.Save(model));
            return Ok(new ResponseModel()
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (int)Status.Fail
            });
        }

        [HttpGet]
        public ResultModel GetbyId(int id)
        {
            // Returns the service's ResultModel for the id unchanged.
            return ClientMaintenance.GetClientMaintenance(id);
        }
    }
}
