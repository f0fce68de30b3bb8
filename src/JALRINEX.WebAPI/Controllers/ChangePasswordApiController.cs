/*
 * Lets a user change their password: Web API model binding validates the posted
 * ChangePasswordModel, and a valid model is passed to IUserAuthority.ChangePassword, whose result
 * is returned.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;

namespace JALRINEX.WebAPI.Controllers
{
    public class ChangePasswordApiController : ApiController
    {
        public IUserAuthority UserAuthority;
        public ChangePasswordApiController(IUserAuthority userAuthority)
        {
            UserAuthority = userAuthority;
        }
        [HttpPost]
        public IHttpActionResult ChangePassword(ChangePasswordModel model)
        {
            // Validation failures still return 200 OK, so clients must read the ResponseModel's
            // Status. A failure carries Status Fail and a Message built from the ModelState
            // errors.
            if (ModelState.IsValid)
            {
                return Ok(UserAuthority.ChangePassword(model));
            }
            else
            {
                return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });
            }
        }
    }
}
