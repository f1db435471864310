/*
 * Fills a SimpleInjector container for the services layer. Register first binds each service
 * interface to one implementation, then binds a fixed list of event consumers as a collection
 * under the open IAsyncConsumer<> interface, and finally scans the assemblies loaded in the
 * current AppDomain for MediatR notification handlers. Mediator is a singleton that finds handlers
 * through a ServiceFactory that calls container.GetInstance, so those handlers come from this same
 * container. Most services are scoped, so they must be resolved inside an active scope, where they
 * share one instance.
 */
using System;
using AutoMapper;
using Sydabex.Core.Events;
using Sydabex.Core.Helpers;
using Sydabex.Services.Events;
using Sydabex.Services.Events.Consumers.Common;
using Sydabex.Services.Events.Consumers.Measurments;
using Sydabex.Services.Events.Consumers.Order;
using Sydabex.Services.Events.Consumers.OrderItem;
using Sydabex.Services.Events.Consumers.OrderItemTask;
using Sydabex.Services.Events.Consumers.OrderTask;
using Sydabex.Services.Services.Application;
using Sydabex.Services.Services.Application.Interfaces;
using Sydabex.Services.Services.Assets;
using Sydabex.Services.Services.Assets.Interfaces;
using Sydabex.Services.Services.BugReport;
using Sydabex.Services.Services.BugReport.Interfaces;
using Sydabex.Services.Services.ChecklistField;
using Sydabex.Services.Services.ChecklistField.Interfaces;
using Sydabex.Services.Services.Companies;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Services.Services.Globalization;
using Sydabex.Services.Services.Globalization.Interfaces;
using Sydabex.Services.Services.Measurements;
using Sydabex.Services.Services.Measurements.Interfaces;
using Sydabex.Services.Services.Orders;
using Sydabex.Services.Services.Orders.Interfaces;
using Sydabex.Services.Services.Products;
using Sydabex.Services.Services.Products.Interfaces;
using Sydabex.Services.Services.Reports;
using Sydabex.Services.Services.Reports.Interfaces;
using Sydabex.Services.Services.Schedules;
using Sydabex.Services.Services.Schedules.Interfaces;
using Sydabex.Services.Services.Commons;
using Sydabex.Services.Services.Commons.Interfaces;
using Sydabex.Services.Services.Sop;
using Sydabex.Services.Services.Sop.Interfaces;
using Sydabex.Services.Services.Standards;
using Sydabex.Services.Services.Standards.Interfaces;
using Sydabex.Services.Services.OrderItemPart.Interfaces;
using Sydabex.Services.Services.OrderItemPart;
using Sydabex.Services.Services.Levels.Interfaces.Interfaces;
using Sydabex.Services.Services.Levels.Interfaces;
using Sydabex.Services.Services.Levels;
using Sydabex.Services.Services.Parameters;
using Sydabex.Services.Services.Parameters.Interfaces;
using MediatR;
using Sydabex.Services.Services.Address.Interfaces;
using Sydabex.Services.Services.Address;
using SimpleInjector;
using System.Reflection;
using Sydabex.Core.DependencyInjection;
using Sydabex.Services.Agreements;

namespace Sydabex.Services.Infrastructure
{
    /// <summary>
    /// Dependency Registrar
    /// </summary>
    public sealed class DependencyRegistrar : IDependencyRegistrar
    {
        /// <summary>
        /// Every registration must happen here, before the container is first resolved from,
        /// because SimpleInjector locks its registrations after first use and then rejects further
        /// Register calls.
        /// </summary>
        public void Register(Container container)
        {
            // Binds one implementation per service interface; registering the same interface a
            // second time throws unless the container allows overriding registrations.
            RegisterServices(container);

            // Consumers go into a collection rather than a single binding, so several of them can
            // receive the same event type.
            RegisterConsumers(container);

            //Get Assemblies
            var mappingAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            //Get Handlers
            RegisterHandlers(container, typeof(INotificationHandler<>), mappingAssemblies);
        }



        /// <summary>
        /// Registers services
        /// </summary>
        /// <param name="container">Container</param>
        private static void RegisterServices(Container container)
        {

            // Globalization
            container.RegisterSingleton<IGlobalizationService, GlobalizationService>();

            // MediatR
            container.RegisterSingleton<IMediator, Mediator>();

            // Automapper
            container.Register(typeof(IMapper), () => AutoMapperConfiguration.Mapper, Lifestyle.Transient);

            // MediatR Factory
            container.Register(() => new ServiceFactory(container.GetInstance), Lifestyle.Singleton);

            // User service
            container.Register<IUserService, UserService>(Lifestyle.Scoped);
       

            // Scoped lifestyle: one OrdersService per active scope, shared by every component
            // resolved in that scope, and resolving it with no active scope fails.
            container.Register<IOrdersService, OrdersService>(Lifestyle.Scoped);

            container.Register<IOrderItemService, OrderItemService>(Lifestyle.Scoped);

            container.Register<IMeasurementInitService, MeasurementInitService>(Lifestyle.Scoped);

            container.Register<IOrderItemTaskService, OrderItemTaskService>(Lifestyle.Scoped);

            container.Register<IToolService, ToolService>(Lifestyle.Scoped);

            container.Register<IServiceOrderTemplateService, ServiceOrderTemplateService>(Lifestyle.Scoped);

            container.Register<IAssetService, AssetService>(Lifestyle.Scoped);

            container.Register<IEmployeeService, EmployeeService>(Lifestyle.Scoped);

            container.Register<IParameterService, ParameterService>(Lifestyle.Scoped);

            // StandardGroup Service
            container.Register<IStandardGroupService, StandardGroupService>(Lifestyle.Scoped);

            container.Register<IServiceOrderWorkStatusService, ServiceOrderWorkStatusService>(Lifestyle.Scoped);

            container.Register<IServiceOrderItemPartService, ServiceOrderItemPartService>(Lifestyle.Scoped);

            container.Register<ICompanyService, CompanyService>(Lifestyle.Scoped);

            container.Register<IAssetServiceRecordService, AssetServiceRecordService>(Lifestyle.Scoped);

            container.Register<IAssetServiceScheduleService, AssetServiceScheduleService>(Lifestyle.Scoped);

            container.Register<IClientVendorService, ClientVendorService>(Lifestyle.Scoped);

            container.Register<IAddressService, AddressService>(Lifestyle.Scoped);

            container.Register<IProductService, ProductService>(Lifestyle.Scoped);

            container.Register<ISiteService, SiteService>(Lifestyle.Scoped);

            container.Register<IAssetVendorService, AssetVendorService>(Lifestyle.Scoped);

            container.Register<IOfflineOrderNumberService, OfflineOrderNumberService>(Lifestyle.Scoped);

            //  FOR ORDER CORE

            container.Register<IServiceGroupService, ServiceGroupService>(Lifestyle.Scoped);
            // Each scoped service here can depend on the others in this method, because they share
            // a lifestyle and so resolve to the same per-scope instances.
            container.Register<IServiceGroupPartService, ServiceGroupPartService>(Lifestyle.Scoped);

            container.Register<IServiceScheduleService, ServiceScheduleService>(Lifestyle.Scoped);

            container.Register<IOrderTaskService, OrderTaskService>(Lifestyle.Scoped);

            //  FOR REPORT CORE
            container.Register<IReportService, ReportService>(Lifestyle.Scoped);

            // Registered next to IReportService with the same scoped lifestyle, so both resolve
            // within one scope.
            container.Register<IReportDefinitionService, ReportDefinitionService>(Lifestyle.Scoped);


            //  FOR STANDARD CORE

            container.Register<ISpecificationService, SpecificationService>(Lifestyle.Scoped);

            // Like the other scoped registrations, a singleton that depended on this service would
            // hold it past its scope, which the container's lifestyle checks flag when the
            // container is verified.
            container.Register<ISpecificationToleranceService, SpecificationToleranceService>(Lifestyle.Scoped);

            container.Register<IServiceChargeService, ServiceChargeService>(Lifestyle.Scoped);

            // Resolved per scope like its neighbours; the grouping comments above are only for
            // reading and do not affect resolution.
            container.Register<IServiceOrderAssignmentService, ServiceOrderAssignmentService>(Lifestyle.Scoped);


            container.Register<IServiceChargePriceService, ServiceChargePriceService>(Lifestyle.Scoped);


            // STANDARD SEPARATE

            container.Register<IClientsService, ClientsService>(Lifestyle.Scoped);

            // The interface is qualified by its namespace so that this line binds the
            // ISyncSettingsService in Services.Commons.Interfaces.
            container.Register<Services.Commons.Interfaces.ISyncSettingsService, SyncSettingsService>(Lifestyle.Scoped);

            // Qualified the same way as the line above, binding the IFileService from
            // Services.Commons.Interfaces.
            container.Register<Services.Commons.Interfaces.IFileService, FileService>(Lifestyle.Scoped);


            // Scoped like the pricing services around it, so every component in one scope receives
            // the same instance.
            container.Register<IServiceTaskPriceService, ServiceTaskPriceService>(Lifestyle.Scoped);


            // FOR MEASUREMENT CORE

            container.Register<IEnvironmentFactorService, EnvironmentFactorService>(Lifestyle.Scoped);

            container.Register<IStationService, StationService>(Lifestyle.Scoped);

            container.Register<IApplicationUpdatesService, ApplicationUpdatesService>(Lifestyle.Scoped);


            // Scoped, so state held by the instance lasts only as long as the active scope.
            container.Register<IServiceOrderItemFieldService, ServiceOrderItemFieldService>(Lifestyle.Scoped);

            container.Register<ISopService, SopService>(Lifestyle.Scoped);

          



            // Namespace-qualified for the same reason as the other Services.Commons.Interfaces
            // bindings above.
            container.Register<Services.Commons.Interfaces.IDeletedItemService, DeletedItemService>(Lifestyle.Scoped);

            container.Register<IBugReportService, BugReportService>(Lifestyle.Scoped);

            // Each of the remaining lines adds one more interface-to-class binding with the scoped
            // lifestyle.
            container.Register<IServicePricingService, ServicePricingService>(Lifestyle.Scoped);


            container.Register<IAssetSystemComponentService, AssetSystemComponentService>(Lifestyle.Scoped);
            container.Register<IServiceAgreementItemService, ServiceAgreementItemService>(Lifestyle.Scoped);
            // Last binding of this method; Register continues with the consumers only after every
            // service above is in place.
            container.Register<IAgreementAssetService, AgreementAssetService>(Lifestyle.Scoped);
        }



        /// <summary>
        /// Registers consumer services
        /// </summary>
        /// <param name="container">Container</param>
        private static void RegisterConsumers(Container container)
        {
            // EventPublisher is scoped, so all publishing done within one scope goes through the
            // same publisher instance.
            container.Register<IEventPublisher, EventPublisher>(Lifestyle.Scoped);

            // consumers
            container.Collection.Register(typeof(IAsyncConsumer<>), new[]
            {
                typeof(CommonConsumer),
               typeof(MeasurementEventConsumer),
               typeof(AddMeasurementPointToleranceEventConsumer),
               typeof(UpsertMeasurementPointToleranceEventConsumer),
               typeof(PartRepairEventConsumer),
               typeof(OrderItemEventConsumer),
               typeof(OrderTaskEventConsumer),
               typeof(OrderItemWorkStatusEventConsumer),
               typeof(OrderItemTaskEventConsumer),
               typeof(OrderTaxEventConsumer),
               typeof(OrderItemFieldsConsumer),
               typeof(DeletedItemConsumer)


            });
        }


        /// <summary>
        /// Registers the handlers.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="collectionType">Type of the collection.</param>
        /// <param name="assemblies">The assemblies.</param>
        private static void RegisterHandlers(Container container, Type collectionType, Assembly[] assemblies)
        {
            // The scan returns every non-abstract type in these assemblies that implements a
            // closed INotificationHandler<T>. IncludeGenericTypeDefinitions also returns open
            // generic handlers, so one generic handler can serve many notification types.
            // IncludeComposites = false leaves out any handler that takes a collection of the same
            // abstraction, which keeps a wrapper from being registered among the handlers it
            // wraps. Only assemblies already loaded when Register runs are scanned, so handlers in
            // assemblies that load later are not found.
            var handlerTypes = container.GetTypesToRegister(
                collectionType,
                assemblies,
                new TypesToRegisterOptions
                {
                    IncludeGenericTypeDefinitions = true,
                    IncludeComposites = false,
                }
            );

            // Each type is registered under every INotificationHandler<T> it closes, so resolving
            // the handlers for one notification yields all matching types, in the order the scan
            // returned them.
            container.Collection.Register(collectionType, handlerTypes);
        }
    }
}
