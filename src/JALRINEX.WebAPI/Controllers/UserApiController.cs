/*
 * Manages users over HTTP under the api/UserApi prefix, passing each action to the injected
 * IUserAuthority.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    [RoutePrefix("api/UserApi")]
    public class UserApiController : ApiController
    {
        public IUserAuthority UserAuthority { get; set; }

        public UserApiController(IUserAuthority userAuthority)
        {
            UserAuthority = userAuthority;

        }

        /// <summary>
        /// Each route is combined with the class prefix, for example api/UserApi/GetUserList.
        /// </summary>
        [HttpGet]
        [Route("GetUserList")]
        public List<UserLiteModel> GetUserList()
        {
            return UserAuthority.GetUserList().ToList();
        }

        [HttpGet]
        [Route("GetAdminUsers")]
        public List<UserLiteModel> GetAdminUsers()
        {
            return UserAuthority.GetAdminUsers().ToList();
        }

        /// <summary>
        /// Both branches call Save. The only difference is that a new user with a blank or
        /// whitespace password gets one from PasswordGenerator.GetRandomPassword(8), while an
        /// existing user's Password is passed on as received. An invalid model returns the plain
        /// string "Fail" instead of a ResponseModel.
        /// </summary>
        [HttpPost]
        [Route("SaveUser")]
        public IHttpActionResult SaveUser(UserLiteModel userLite)
        {
            if (ModelState.IsValid)
            {
                if (IsNewUser(userLite))
                {
                    userLite.Password = string.IsNullOrWhiteSpace(userLite.Password) ? PasswordGenerator.GetRandomPassword(8) : userLite.Password;
                    return Ok(UserAuthority.Save(userLite));
                }
                else
                {                    
                    return Ok(UserAuthority.Save(userLite));
                }
            }
            return Ok("Fail");
        }

        private bool IsNewUser(UserLiteModel userLite)
        {
            // Both conditions must hold. A name not yet stored with Id 0 counts as new. A name
            // already stored counts as existing even with Id 0, and so does any Id of 1 or more.
            return !UserAuthority.DoesUserExist(userLite.Name) && userLite.Id < 1;
        }

        /// <summary>
        /// There is no ModelState check here; the id list goes straight to the service.
        /// </summary>
        [HttpPut]
        [Route("deleteUserList")]
        public IHttpActionResult deleteUserList(DeleteBaseModel UserIds)
        {
            return Ok(UserAuthority.deleteUserList(UserIds));
        }

        [HttpPost]
        [Route("ResetLoginPassword")]
        public IHttpActionResult ResetLoginPassword(UserPasswordModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(UserAuthority.ResetLoginPassword(model));
            }
            return Ok(new ResponseModel { Message = ModelState.GetErrorMessages(), Status = (int)Status.Fail });          
        }

    }
}
