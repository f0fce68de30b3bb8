/*
 * Returns a user's menu tree, built by IScreenAccess, for the client to display.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class MenuListApiController : ApiController
    {
        //Dependency Injection
        public IScreenAccess ScreenAccess { get; set; }

        public MenuListApiController(IScreenAccess screenAccess)
        {
            ScreenAccess = screenAccess;
        }
        /// <summary>
        /// Has no verb attribute, so Web API matches it to GET by its Get prefix. Only the root's
        /// Childs are returned, not the root node itself.
        /// </summary>
        public List<TreeViewItemModel> GetMenuList(int userId)
        {
            var menu = ScreenAccess.GetMenuList(userId);
            return menu.Childs;
        }
    }
}
