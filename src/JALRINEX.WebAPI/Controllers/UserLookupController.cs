/*
 * Returns the user lookup list from the injected IUserAuthority for an HTTP GET. The result is
 * copied into a List so the sequence is read inside the action, before serialisation.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class UserLookupController : ApiController
    {
        public IUserAuthority User { get; set; }
        public UserLookupController(IUserAuthority userAuthority)
        {
            User = userAuthority;
        }

        [HttpGet]
        public List<BaseLookup> GetUserforLookup()
        {
            return User.GetUsersForLookup().ToList();
        }
    }
}
