/*
 * Registers the storage layer's components with a Simple Injector container, where a request is
 * served by scoped services such as ServiceOrderService that depend on scoped repositories, which
 * in turn sit on one shared OrderDbContext and unit of work per scope. Register is the single
 * entry point and fills the container in two passes, repositories first and services second.
 * Simple Injector resolves registrations lazily, so the order of the two passes does not affect
 * what gets wired. The whole graph must be registered before the container is first used to
 * resolve anything, because the container is locked after that.
 */
using Sydabex.Core.DependencyInjection;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Persistence.Uow;
using ServiceOrder.Storage.Repositories.Agreements;
using ServiceOrder.Storage.Repositories.Areas;
using ServiceOrder.Storage.Repositories.Assets;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrder.Storage.Repositories.Catalog;
using ServiceOrder.Storage.Repositories.Clients;
using ServiceOrder.Storage.Repositories.Orders;
using ServiceOrder.Storage.Repositories.Pricing;
using ServiceOrder.Storage.Repositories.Schedules;
using ServiceOrder.Storage.Repositories.ServiceCapabilities;
using ServiceOrder.Storage.Repositories.Services;
using ServiceOrder.Storage.Repositories.Settings;
using ServiceOrder.Storage.Repositories.Tools;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Services.Areas;
using ServiceOrderCommon.Service.Services.Settings.Interfaces;
using ServiceOrderCommon.Service.Services.Assets.Interfaces;
using ServiceOrderCommon.Service.Services.Clients.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Service.Services.Services.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Agreements.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Assets.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Catalog.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Clients.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Pracing.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Services.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Settings.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Tools.Interfaces;
using Sydabex.Core.Shared.Logging;
using SimpleInjector;
using ILogger = Sydabex.Core.Shared.Logging.ILogger;
using ServiceOrderCommon.Service.Services.ServiceOrders;
using ServiceOrderCommon.Service.Services.Services;
using ServiceOrderCommon.Service.Services.Assets;
using ServiceOrderCommon.Service.Services.ServiceCapabilities;
using ServiceOrderCommon.Service.Services.Settings;
using ServiceOrderCommon.Service.Services.Clients;
using ServiceOrderCommon.Storage.Repositories.Areas.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Companies.Interfaces;
using ServiceOrder.Storage.Repositories.Companies;

namespace ServiceOrder.Storage.Infrastructure
{
    /// <summary>
    /// Plugged into the host through IDependencyRegistrar, which receives the application's
    /// container and adds this layer's registrations to it.
    /// </summary>
    public sealed class DependencyRegistrar : IDependencyRegistrar
    {
        /// <summary>
        /// Calling this twice on the same container adds the same service types again, which Simple
        /// Injector rejects by default unless overriding registrations is enabled.
        /// </summary>
        public void Register(Container container)
        {
            RegisterRepositories(container);
           
            RegisterServices(container);
        }

        /// <summary>
        /// Registers the context, the service layer and the logger, all Scoped. Every component
        /// resolved within one scope shares one instance of each. Lifestyle.Scoped forwards to the
        /// container's default scoped lifestyle, so that must be configured on the container before
        /// these calls.
        /// </summary>
        private static void RegisterServices(Container container)
        {
            // One IOrderContext per scope, so every service resolved in the same scope sees the
            // same context object.
            container.Register<IOrderContext, OrderContext>(Lifestyle.Scoped);
            container.Register<IServiceOrderService, ServiceOrderService>(Lifestyle.Scoped);
            container.Register<IServiceProviderService, ServiceProviderService>(Lifestyle.Scoped);
            container.Register<IServiceOrderNoteService, ServiceOrderNoteService>(Lifestyle.Scoped);
            container.Register<IServiceOrderItemService, ServiceOrderItemService>(Lifestyle.Scoped);
            container.Register<IAssetAggregateService, AssetAggregateService>(Lifestyle.Scoped);
            container.Register<IServiceTypeService, ServiceTypeService>(Lifestyle.Scoped);
            container.Register<ISettingService, SettingService>(Lifestyle.Scoped);
            container.Register<IClientVendorService, ClientVendorService>(Lifestyle.Scoped);
            container.Register<IServiceOrderItemStatusHistoryService, ServiceOrderItemStatusHistoryService>(Lifestyle.Scoped);
            container.Register<IServiceContractService, ServiceContractService>(Lifestyle.Scoped);    
            container.Register<IClientAreaService, ClientAreaService>(Lifestyle.Scoped);

            // ILogger here is the Sydabex.Core.Shared.Logging interface, through the alias at the
            // top of the file, not the Microsoft one. Logger's constructor takes an ILoggingUtils,
            // so the container must also be able to supply that type or resolving any logger
            // consumer fails.
            container.Register<ILogger, Logger>(Lifestyle.Scoped);
        }

        /// <summary>
        /// Registers the database context, the unit of work, the generic base repository and each
        /// entity-specific repository interface with its implementation, all Scoped. Keeping
        /// everything scoped means a repository and the services above it share the scope's
        /// OrderDbContext. A Singleton that consumed any of these would be a lifestyle mismatch,
        /// which Simple Injector's verification reports.
        /// </summary>
        private static void RegisterRepositories(Container container)
        {
            // Registered as a concrete type with no interface, so consumers must ask for
            // OrderDbContext itself. Scoped means every component in one scope that takes it
            // receives the same instance, so their changes are tracked and saved together.
            container.Register<OrderDbContext>(Lifestyle.Scoped);
            // The unit of work shares the scope's OrderDbContext with the repositories, so
            // committing through it saves changes made by any repository in that scope.
            container.Register<IOrderUnitOfWork, OrderUnitOfWork>(Lifestyle.Scoped);
            // Open generic registration: any closed IBaseOrderRepository<T> a consumer asks for
            // resolves to BaseOrderRepository<T> with the same T. For example,
            // IBaseOrderRepository<Area> becomes BaseOrderRepository<Area>, so no entity needs its
            // own line for the base repository.
            container.Register(typeof(IBaseOrderRepository<>), typeof(BaseOrderRepository<>), Lifestyle.Scoped);
            container.Register<IAssetRepository, AssetRepository>(Lifestyle.Scoped);
            container.Register<IAssetAttributeRepository, AssetAttributeRepository>(Lifestyle.Scoped);
            container.Register<IAssetServiceScheduleRepository, AssetServiceScheduleRepository>(Lifestyle.Scoped);
            container.Register<IAssetVendorRepository, AssetVendorRepository>(Lifestyle.Scoped);
            container.Register<IServiceAgreementItemRepository, ServiceAgreementItemRepository>(Lifestyle.Scoped);
            container.Register<ICategoryRepository, CategoryRepository>(Lifestyle.Scoped);
            container.Register<IClientVendorRepository, ClientVendorRepository>(Lifestyle.Scoped);
            container.Register<IClientVendorSiteRepository,ClientVendorSiteRepository>(Lifestyle.Scoped);
            container.Register<IServiceContractRepository, ServiceContractRepository>(Lifestyle.Scoped);
            container.Register<IAddressRepository, AddressRepository>(Lifestyle.Scoped);
            container.Register<ICompanyRepository, CompanyRepository>(Lifestyle.Scoped);
            container.Register<IEmployeeRepository,EmployeeRepository>(Lifestyle.Scoped);
            container.Register<ISiteRepository, SiteRepository>(Lifestyle.Scoped);
            container.Register<IServiceOrderItemRepository, ServiceOrderItemRepository>(Lifestyle.Scoped);
            container.Register<IServiceOrderItemTaskRepository, ServiceOrderItemTaskRepository>(Lifestyle.Scoped);
            container.Register<IServiceOrderItemStatusRepository, ServiceOrderItemStatusRepository>(Lifestyle.Scoped);
            container.Register<IServiceOrderItemStatusHistoryRepository, ServiceOrderItemStatusHistoryRepository>(Lifestyle.Scoped);
            container.Register<IServiceOrderRepository, ServiceOrderRepository>(Lifestyle.Scoped);
            container.Register<IServiceOrderItemPartRepository, ServiceOrderItemPartRepository>(Lifestyle.Scoped);
            container.Register<IServiceOrderTaskRepository, ServiceOrderTaskRepository>(Lifestyle.Scoped);
            container.Register<IServicePricingRepository, ServicePricingRepository>(Lifestyle.Scoped);
            container.Register<IServiceTaskPriceAttributeRepository, ServiceTaskPriceAttributeRepository>(Lifestyle.Scoped);
            container.Register<IServiceTaskPriceRepository, ServiceTaskPriceRepository>(Lifestyle.Scoped);
            container.Register<ISegmentEmployeeRepository, SegmentEmployeeRepository>(Lifestyle.Scoped);
            container.Register<IServiceScheduleOptionRepository, ServiceScheduleOptionRepository>(Lifestyle.Scoped);
            container.Register<IServiceScheduleSegmentRepository, ServiceScheduleSegmentRepository>(Lifestyle.Scoped);
            container.Register<IServiceTaskRepository, ServiceTaskRepository>(Lifestyle.Scoped);
            container.Register<IServiceOrderItemFieldRepository, ServiceOrderItemFieldRepository>(Lifestyle.Scoped);
            container.Register<IServiceTypeRepository, ServiceTypeRepository>(Lifestyle.Scoped);
            container.Register<IServiceProviderRepository,ServiceProviderRepository>(Lifestyle.Scoped);
            container.Register<ISettingRepository, SettingRepository>(Lifestyle.Scoped);
            container.Register<IToolServiceRecordRepository,ToolServiceRecordRepository>(Lifestyle.Scoped);
            container.Register<IServiceOrderAssignmentRepository, ServiceOrderAssignmentRepository>(Lifestyle.Scoped);
            container.Register<IServiceGroupRepository, ServiceGroupRepository>(Lifestyle.Scoped);
            container.Register<IServiceLevelRepository, ServiceLevelRepository>(Lifestyle.Scoped);
            container.Register<IServiceOptionRepository, ServiceOptionRepository>(Lifestyle.Scoped);
            container.Register<IAreaRepository, AreaRepository>(Lifestyle.Scoped);
            container.Register<IClientAreaRepository, ClientAreaRepository>(Lifestyle.Scoped);
            container.Register<IAssetServiceRecordRepository, AssetServiceRecordRepository>(Lifestyle.Scoped);
            container.Register<IServiceAgreementRepository,ServiceAgreementRepository>(Lifestyle.Scoped);
            container.Register<IAssetSystemComponentRepository, AssetSystemComponentRepository>(Lifestyle.Scoped);
            container.Register<IServiceScheduleRepository, ServiceScheduleRepository>(Lifestyle.Scoped);

        }
    }
}
