/*
 * Manages a client's online logins: listing them, deleting them by id, changing a password and
 * resetting one. Every action has an explicit route under api/OnlineUserApi. The three write
 * actions share one pattern: a failed model validation still returns 200 with Status Fail and the
 * error messages, while a valid request gets the IClientLogin result returned unchanged.
 */
using JALRINEX.Models;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Common;

namespace JALRINEX.WebAPI.Controllers
{
    [RoutePrefix("api/OnlineUserApi")]
    public class OnlineUserApiController : ApiController
    {
        public IClientLogin ClientLogin { get; set; }

        public OnlineUserApiController(IClientLogin clientLogin)
        {
            ClientLogin = clientLogin;
        }

        [HttpGet]
        [Route("GetOnlineUser")]
        public ResultModel GetOnlineUser(int clientId)
        {
            // The service result is returned without a wrapper, so any failure must be read from
            // that result.
            return ClientLogin.GetOnlineUser(clientId);
        }

        [HttpPut]
        [Route("DeleteClientLogin")]
        public IHttpActionResult DeleteClientLogin(int[] Ids)
        {
            if (ModelState.IsValid)
            {
                // Ids is passed to the service unchanged; an empty array is not rejected here.
                return Ok(ClientLogin.DeleteClientLogin(Ids));
            }
            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
        }

        //Change user login password
        [HttpPost]
        [Route("ClientChangePassword")]
        public IHttpActionResult ClientChangePassword(ChangePasswordModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(ClientLogin.ClientChangePassword(model));
            }
            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
        }

        //Reset User Password to default password
        [HttpPost]
        [Route("ResetLoginPassword")]
        public IHttpActionResult ResetLoginPassword(ClientLoginModel model)
        {
            if (ModelState.IsValid)
            {
                // This action only validates and forwards the request; the service decides what
                // the password becomes.
                return Ok(ClientLogin.ResetLoginPassword(model));
            }
            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
        }
    }
}
