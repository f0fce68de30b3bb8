/*
 * Configures Web API in this order: CORS limited to the configured origin, then a JSON formatter
 * that marks no member as required, then attribute routes, and last the conventional
 * api/{controller}/{id} route.
 */
using System.Configuration;
using System.Web.Http;
using System.Web.Http.Cors;

namespace JALRINEX.WebAPI
{
    public static class WebApiConfig
    {
        private static string appUrlPrefix = string.Empty;

        static WebApiConfig()
        {
            appUrlPrefix = ConfigurationManager.AppSettings["AppURLPrefix"];
        }

        public static void Register(HttpConfiguration config)
        {
            var cors = new EnableCorsAttribute(appUrlPrefix, "*", "GET, POST,PUT,DELETE, OPTIONS");
            config.EnableCors(cors);
            // Inserted at index 0 so it is picked ahead of the default JSON formatter.
            config.Formatters.Insert(0, new MyJsonMediaTypeFormatter());

            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
