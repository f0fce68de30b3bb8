namespace JALRINEX.WebAPI.App_Start
{
    using System;
    using System.Linq;
    using Ninject;
    using System.Web.Http;
    using System.Web.Http.Dependencies;
    using JALRINEX.Business;

    public static class NinjectWebCommon
    {
        public static void Start()
        {
            var kernel = new StandardKernel();
            RegisterServices(kernel);
            GlobalConfiguration.Configuration.DependencyResolver = new NinjectResolver(kernel);
        }

        private static void RegisterServices(IKernel kernel)
        {
            // Business bindings
            kernel.Bind<IApproval>().To<Approval>();
            kernel.Bind<IInEligibleSetAside>().To<InEligibleSetAside>();
            kernel.Bind<IClientCash>().To<ClientCash>();
            kernel.Bind<IClientFunding>().To<ClientFunding>();
            kernel.Bind<IClientOnAccountCash>().To<ClientOnAccountCash>();
            kernel.Bind<IFundingApproval>().To<FundingApproval>();
            kernel.Bind<IParticipantFunding>().To<ParticipantFunding>();
        }
    }

    public class NinjectResolver : NinjectScope, IDependencyResolver
    {
        private readonly IKernel _kernel;
        public NinjectResolver(IKernel kernel) : base(kernel)
        {
            _kernel = kernel;
        }
        public IDependencyScope BeginScope()
        {
            return new NinjectScope(_kernel.BeginBlock());
        }
    }

    public class NinjectScope : IDependencyScope
    {
        protected Ninject.Syntax.IResolutionRoot resolutionRoot;
        public NinjectScope(Ninject.Syntax.IResolutionRoot kernel)
        {
            resolutionRoot = kernel;
        }
        public object GetService(Type serviceType)
        {
            var request = resolutionRoot.CreateRequest(serviceType, null, new Ninject.Parameters.Parameter[0], true, true);
            return resolutionRoot.Resolve(request).SingleOrDefault();
        }

        public System.Collections.Generic.IEnumerable<object> GetServices(Type serviceType)
        {
            var request = resolutionRoot.CreateRequest(serviceType, null, new Ninject.Parameters.Parameter[0], true, true);
            return resolutionRoot.Resolve(request).ToList();
        }
        public void Dispose()
        {
            IDisposable disposable = (IDisposable)resolutionRoot;
            if (disposable != null) disposable.Dispose();
            resolutionRoot = null;
        }
    }
}
