/*
 * Two controllers share the IScreenAccess service. The first answers GetFirstAccessMenu for a
 * header name and user, returning the service's string unchanged. The second reads a user's screen
 * access and saves a set of screen ids for a user.
 */
using JALRINEX.Business;
using System.Web.Http;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class ScreenAccessFirstApiController : ApiController
    {
        //Dependency Injection
        public IScreenAccess ScreenAccess { get; set; }

        public ScreenAccessFirstApiController(IScreenAccess screenAccess)
        {
            ScreenAccess = screenAccess;
        }

        [HttpGet]
        public string GetFirstAccessMenu(string headerName,int userId)
        {
            return ScreenAccess.GetFirstAccessMenu(headerName, userId);
        }

    }

    //Screen Access Api Controller
    public class ScreenAccessApiController : ApiController
    {

        //Dependency Injection
        public IScreenAccess ScreenAccess { get; set; }

        public ScreenAccessApiController(IScreenAccess screenAccess)
        {
            ScreenAccess = screenAccess;
        }

        //Get ScreenAccess By User
        [HttpGet]
        public MenuAccessLiteModel GetScreenAccessbyUserId(int userId)
        {
            // The access model for the user comes straight from the service, with nothing added
            // here.
            return ScreenAccess.GetScreenAccessbyUser(userId);
        }

        //Set ScreenReports
        [HttpPost]
        public IHttpActionResult SaveScreenAccess(ScreenAccessLiteModel screenAccess)
        {
            // Only the posted model's ScreenIds and UserId reach the service, and its result is
            // returned with a 200 status.
            return Ok(ScreenAccess.SetScreenAccess(screenAccess.ScreenIds, screenAccess.UserId));
        }

    }
}
