#region 

using JALRINEX.Models;
using JALRINEX.Business;
using System.Collections.Generic;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Endpoints for the order queue: reading the pending orders and submitting new ones.
    /// </summary>
    public class ClientOrderApiController : ApiController
    {
        #region Properies
        public IClientOrder ClientOrder { get; set; }
        #endregion

        #region Constructor
        public ClientOrderApiController(IClientOrder clientOrder)
        {
            ClientOrder = clientOrder;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Get all the orders in queue
        /// </summary>
        /// <returns>List of client order</returns>
        [HttpGet]
        public IEnumerable<ClientOrderModel> GetClientOrderList()
        {
            return ClientOrder.GetClientOrderList();
        }

        /// <summary>
        /// Save the submitted orders, also update the master customer if changed
        /// </summary>
        /// <param name="model">Client Order Detail model containing all the orders details</param>
        /// <returns>Status of the action</returns>
        [HttpPost]
        public IHttpActionResult SubmitOrder(ClientOrderDetailModel model)
        {
            // Invalid models are never saved. The response is HTTP 200 with Id set explicitly to 0
            // and Error status, so check Status rather than the HTTP code.
            if (ModelState.IsValid)
            {
                return Ok(ClientOrder.Save(model));
            }
            return Ok(new ResponseModel
            {
                Id = 0,
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (short)ActionStatus.Error,
            });
        }
        #endregion
    }
}
