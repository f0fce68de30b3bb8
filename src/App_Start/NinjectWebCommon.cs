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
            kernel.Bind<IARAging>().To<ARAging>();
            kernel.Bind<IInvoiceDateAging>().To<InvoiceDateAging>();
            kernel.Bind<IIneligibleInvoice>().To<IneligibleInvoice>();
            kernel.Bind<IPaidInvoice>().To<PaidInvoice>();
            kernel.Bind<INonFactoredInvoice>().To<NonFactoredInvoice>();
            kernel.Bind<IOpenDiscount>().To<OpenDiscount>();
            kernel.Bind<ICustomerAging>().To<CustomerAging>();
            kernel.Bind<IChargeBack>().To<ChargeBack>();
            kernel.Bind<IChargeBackReport>().To<ChargeBackReport>();
            kernel.Bind<ISurchargeReport>().To<SurchargeReport>();
            kernel.Bind<ICustomerStatement>().To<CustomerStatement>();
            kernel.Bind<ITransactionReport>().To<TransactionReport>();
            kernel.Bind<ILoanLedgerReport>().To<LoanLedgerReport>();
            kernel.Bind<IAvailabilityReport>().To<AvailabilityReport>();
            kernel.Bind<IManagementDashBoard>().To<ManagementDashBoard>();
            kernel.Bind<ICashTransactionDetail>().To<CashTransactionDetail>();
            kernel.Bind<ITermChanges>().To<TermChanges>();
            kernel.Bind<INOAReport>().To<NOAReport>();
            kernel.Bind<IVerificationDetail>().To<VerificationDetail>();
            kernel.Bind<IVerificationReport>().To<VerificationReport>();
            kernel.Bind<IERS_C01Report>().To<ERS_C01Report>();
            kernel.Bind<IERS_T01Report>().To<ERS_T01Report>();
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
