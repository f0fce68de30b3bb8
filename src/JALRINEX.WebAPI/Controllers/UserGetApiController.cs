/*
 * Returns one user's details from the injected IUserAuthority for an HTTP GET. The id is bound
 * from the route or the query string, and the service's model is passed back as is.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class UserGetApiController : ApiController
    {
        public IUserAuthority UserAuthority { get; set; }

        public UserGetApiController(IUserAuthority userAuthority)
        {
            UserAuthority = userAuthority;            
        }

        [HttpGet]
        public UserLiteModel GetUserDetail(int id)
        {
            return UserAuthority.GetUserDetail(id);
        }

    }
}
