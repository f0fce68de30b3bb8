/*
 * Builds one Ninject kernel, binds each business interface to its implementing class, and installs
 * the kernel as the Web API dependency resolver so that controllers receive these services through
 * their constructors. Start must run before the first request is handled, because controller
 * construction goes through GlobalConfiguration.Configuration.DependencyResolver. NinjectResolver
 * wraps the kernel as the root scope. For each request scope, Web API calls BeginScope, which
 * hands a Ninject activation block to a new NinjectScope. Both scope classes resolve through the
 * same optional request, so a type with no binding comes back as null or empty instead of raising
 * an error, and Web API then falls back to its own defaults.
 */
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
            // The kernel lives for the whole application and can be reached only through the
            // resolver assigned below.
            var kernel = new StandardKernel();
            // Bindings are registered before the resolver is installed, so the first resolution
            // already sees all of them.
            RegisterServices(kernel);
            GlobalConfiguration.Configuration.DependencyResolver = new NinjectResolver(kernel);
        }

        /// <summary>
        /// Bindings use Ninject's default transient scope, so every resolution creates a new
        /// instance of the class. Any interface that a controller constructor takes must be bound
        /// here, because Ninject can self-bind concrete classes but not interfaces. For example,
        /// ClientContactApiController needs IClientContact, which is bound below.
        /// </summary>
        private static void RegisterServices(IKernel kernel)
        {
            // Business bindings
            kernel.Bind<ICountry>().To<Country>();
            kernel.Bind<IState>().To<State>();
            kernel.Bind<IIndustry>().To<Industry>();
            kernel.Bind<ISource>().To<Source>();
            kernel.Bind<IBDO>().To<BDO>();
            kernel.Bind<ILoanType>().To<LoanType>();
            kernel.Bind<ICreditCode>().To<CreditCode>();
            kernel.Bind<IChargeBackCode>().To<ChargeBackCode>();
            kernel.Bind<IShippingCarrier>().To<ShippingCarrier>();
            kernel.Bind<IUnderWriter>().To<UnderWriter>();
            kernel.Bind<IAccountExecutive>().To<AccountExecutive>();
            kernel.Bind<INonFactored>().To<NonFactored>();
            kernel.Bind<IIneligibleCode>().To<IneligibleCode>();
            kernel.Bind<ICompanyType>().To<CompanyType>();
            kernel.Bind<ISystemMaintenance>().To<SystemMaintenance>();
            kernel.Bind<IEligibilityCriteria>().To<EligibilityCriteria>();
            kernel.Bind<ICustomerMaintenance>().To<CustomerMaintenance>();
            kernel.Bind<IUserAuthority>().To<UserAuthority>();
            kernel.Bind<IScreenAccess>().To<ScreenAccess>();
            kernel.Bind<IClientLogin>().To<ClientLogin>();
            kernel.Bind<IAuditTrail>().To<AuditTrail>();
            kernel.Bind<IAuditHeader>().To<AuditHeader>();
            kernel.Bind<IAuditDetail>().To<AuditDetail>();
            kernel.Bind<IAuditTrailExport>().To<AuditTrailExport>();
            kernel.Bind<IRefactorMaintenance>().To<RefactorMaintenance>();
            kernel.Bind<ICITAximReport>().To<CITAximReport>();
            kernel.Bind<ICreditDecisionUpdate>().To<CreditDecisionUpdate>();
            kernel.Bind<IBatchOrderTransmission>().To<BatchOrderTransmission>();
            kernel.Bind<IClientDetail>().To<ClientDetail>();
            kernel.Bind<IMasterClientSetup>().To<MasterClientSetup>();
            kernel.Bind<ICorporateInfo>().To<CorporateInfo>();
            kernel.Bind<IClientContact>().To<ClientContact>();
            kernel.Bind<IOwnerInfo>().To<OwnerInfo>();
            kernel.Bind<IBankRelationship>().To<BankRelationship>();
            // Unlike its neighbours, IDocument maps to a class whose name does not follow the
            // interface name: ClientDocument.
            kernel.Bind<IDocument>().To<ClientDocument>();
            kernel.Bind<INotesHistory>().To<NotesHistory>();
            kernel.Bind<IClientPricing>().To<ClientPricing>();
            kernel.Bind<ISubLoanSetup>().To<SubLoanSetup>();
            kernel.Bind<IClientList>().To<ClientList>();
            kernel.Bind<IClientStatus>().To<ClientStatus>();
            kernel.Bind<IClientMaintenance>().To<ClientMaintenance>();
            kernel.Bind<IClientLoanAdjustment>().To<ClientLoanAdjustment>();
            kernel.Bind<IClientCollateralAdjustment>().To<ClientCollateralAdjustment>();
            kernel.Bind<IContingentLiability>().To<ContingentLiability>();
            kernel.Bind<IParticipantSetup>().To<ParticipantSetup>();
            kernel.Bind<IParticipantMaintenance>().To<ParticipantMaintenance>();
            kernel.Bind<IParticipantList>().To<ParticipantList>();
            kernel.Bind<IParticipantLoanAdjustment>().To<ParticipantLoanAdjustment>();
            kernel.Bind<ICustomerDetail>().To<CustomerDetail>();
            kernel.Bind<IMasterCustomer>().To<MasterCustomer>();
            kernel.Bind<IMasterCustomerList>().To<MasterCustomerList>();
            kernel.Bind<IMasterCustomerBalances>().To<MasterCustomerBalances>();
            kernel.Bind<IMasterCustomerContacts>().To<MasterCustomerContacts>();
            kernel.Bind<IMasterCustomerCreditInfo>().To<MasterCustomerCreditInfo>();
            kernel.Bind<IMasterCustomerNamesAdderess>().To<MasterCustomerNamesAdderess>();
            kernel.Bind<IMasterCustomerNotes>().To<MasterCustomerNotes>();
            kernel.Bind<ICustomerClientList>().To<CustomerClientList>();
            kernel.Bind<ICustomerClientRelationship>().To<CustomerClientRelationship>();
            kernel.Bind<ICustomerQueue>().To<CustomerQueue>();
            kernel.Bind<ICustomerMerge>().To<CustomerMerge>();
            kernel.Bind<IApproval>().To<Approval>();
            kernel.Bind<IInEligibleSetAside>().To<InEligibleSetAside>();
            kernel.Bind<IClientCash>().To<ClientCash>();
            kernel.Bind<IClientFunding>().To<ClientFunding>();
            kernel.Bind<IClientOnAccountCash>().To<ClientOnAccountCash>();
            kernel.Bind<IFundingApproval>().To<FundingApproval>();
            kernel.Bind<IParticipantFunding>().To<ParticipantFunding>();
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
            kernel.Bind<IOrderList>().To<OrderList>();
            kernel.Bind<IOrder>().To<Order>();
            kernel.Bind<IClientOrder>().To<ClientOrder>();
            kernel.Bind<IAssignment>().To<Assignment>();
            kernel.Bind<IAssignmentArchiveList>().To<AssignmentArchiveList>();
            kernel.Bind<IInvoice>().To<Invoice>();
            kernel.Bind<ITerms>().To<Terms>();
            // This repository pair is fully qualified because JALRINEX.Repository is not imported.
            // It is the only binding outside the business namespace.
            kernel.Bind<JALRINEX.Repository.IOrderListRepository>().To<JALRINEX.Repository.OrderListRepository>();
        }
    }

    /// <summary>
    /// The root dependency scope resolves straight from the kernel and also acts as the factory for
    /// per-request scopes.
    /// </summary>
    public class NinjectResolver : NinjectScope, IDependencyResolver
    {
        /// <summary>
        /// The kernel is kept apart from the inherited resolutionRoot because BeginBlock is defined
        /// on IKernel, not on IResolutionRoot.
        /// </summary>
        private readonly IKernel _kernel;
        public NinjectResolver(IKernel kernel) : base(kernel)
        {
            _kernel = kernel;
        }
        public IDependencyScope BeginScope()
        {
            // Each request gets its own activation block. It is wrapped so that when Web API
            // disposes the request scope, it disposes that block and not the kernel.
            return new NinjectScope(_kernel.BeginBlock());
        }
    }

    /// <summary>
    /// Adapts a Ninject resolution root, either the kernel or an activation block, to Web API's
    /// IDependencyScope.
    /// </summary>
    public class NinjectScope : IDependencyScope
    {
        /// <summary>
        /// Protected so that NinjectResolver shares the same root. Dispose sets it to null.
        /// </summary>
        protected Ninject.Syntax.IResolutionRoot resolutionRoot;
        public NinjectScope(Ninject.Syntax.IResolutionRoot kernel)
        {
            resolutionRoot = kernel;
        }
        public object GetService(Type serviceType)
        {
            // The arguments are: no constraint, no parameters, isOptional true so that a missing
            // binding yields an empty result instead of throwing, and isUnique true.
            var request = resolutionRoot.CreateRequest(serviceType, null, new Ninject.Parameters.Parameter[0], true, true);
            // SingleOrDefault turns an empty result into null, which Web API reads as "not handled
            // here". It throws if more than one instance comes back.
            return resolutionRoot.Resolve(request).SingleOrDefault();
        }

        public System.Collections.Generic.IEnumerable<object> GetServices(Type serviceType)
        {
            var request = resolutionRoot.CreateRequest(serviceType, null, new Ninject.Parameters.Parameter[0], true, true);
            // ToList resolves every instance now, while the scope is still open, instead of lazily
            // after the scope may already have been disposed.
            return resolutionRoot.Resolve(request).ToList();
        }
        public void Dispose()
        {
            // For NinjectResolver this disposes the kernel itself; for a request scope it disposes
            // only the activation block.
            IDisposable disposable = (IDisposable)resolutionRoot;
            if (disposable != null) disposable.Dispose();
            // Clearing the reference means a later GetService on this scope fails instead of
            // resolving from a disposed root.
            resolutionRoot = null;
        }
    }
}
