/*
 * Logs action exceptions through log4net, under a logger named for the controller type that threw.
 * The sync and async overrides do the same work.
 */
using log4net;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Filters;

namespace JALRINEX.WebAPI.Filters
{
    public class ExceptionFilterHandler : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            var logger = log4net.LogManager.GetLogger(actionExecutedContext.ActionContext.ControllerContext.Controller.GetType());
            logger.Error(actionExecutedContext.Exception.Message);
        }

        public override Task OnExceptionAsync(HttpActionExecutedContext actionExecutedContext,
                       CancellationToken cancellationToken)
        {            
            var logger = log4net.LogManager.GetLogger(actionExecutedContext.ActionContext.ControllerContext.Controller.GetType());
            logger.Error(actionExecutedContext.Exception.Message);
            // Logs synchronously and then returns an already-completed task. No Response is set,
            // so the exception's normal handling still produces the reply.
            return Task.FromResult(0);
        }
    }
}
