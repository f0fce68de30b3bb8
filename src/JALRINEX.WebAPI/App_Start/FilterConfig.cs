/*
 * Registers HandleErrorAttribute as a global filter on all MVC controller actions.
 */
using System.Web.Mvc;

namespace JALRINEX.WebAPI
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
