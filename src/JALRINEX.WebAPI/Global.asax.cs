/*
 * Starts the application in a fixed order: log4net reads its XML configuration, Web API config is
 * registered, NinjectWebCommon.Start runs, and then the exception logging filter is added for
 * every Web API action.
 */
using System;
using System.Web.Http;
using log4net;
using JALRINEX.Common;
using JALRINEX.WebAPI.Filters;
using JALRINEX.WebAPI;

namespace JALRINEX.WebAPI
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            log4net.Config.XmlConfigurator.Configure();
            GlobalConfiguration.Configure(WebApiConfig.Register);
            App_Start.NinjectWebCommon.Start();
            GlobalConfiguration.Configuration.Filters.Add(new ExceptionFilterHandler());
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            // Stores a fixed marker string in each new session.
            Session["session"] = "Session Works Nice";
        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
            
        }

    }
}
