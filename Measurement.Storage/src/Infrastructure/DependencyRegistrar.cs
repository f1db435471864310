/*
 * Fills a SimpleInjector container with the storage layer's database context, unit of work and
 * repositories, and then with the measurement, setting and service-order services built on them.
 * Nearly every registration is scoped, so everything resolved inside one scope shares one context
 * and one unit of work. SimpleInjector resolves dependencies only when a type is requested, so the
 * order of the Register calls does not decide which dependency is injected. Registering the same
 * service type twice throws unless the container allows overriding.
 */
using Measurement.Services;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Persistence.Uow;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Services.Measurements;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Services.Orders;
using MeasurementCommon.Service.Services.Orders.Interfaces;
using MeasurementCommon.Service.Services.Settings;
using MeasurementCommon.Service.Services.Settings.Interfaces;
using MeasurementCommon.Service.Services.Tools;
using MeasurementCommon.Service.Services.Tools.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Measurement.Storage.Repositories.Measurements;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using Measurement.Storage.Repositories.Orders;
using MeasurementCommon.Storage.Repositories.Orders.Interfaces;
using Measurement.Storage.Repositories.Assets;
using MeasurementCommon.Storage.Repositories.Assets.Interfaces;
using Measurement.Storage.Repositories.Clients;
using MeasurementCommon.Storage.Repositories.Clients.Interfaces;
using Measurement.Storage.Repositories.Companies;
using MeasurementCommon.Storage.Repositories.Companies.Interfaces;
using Measurement.Storage.Repositories.Factors;
using MeasurementCommon.Storage.Repositories.Factors.Interfaces;
using Measurement.Storage.Repositories.Parameters;
using MeasurementCommon.Storage.Repositories.Parameters.Interfaces;
using Measurement.Storage.Repositories.Products;
using MeasurementCommon.Storage.Repositories.Products.Interfaces;
using Measurement.Storage.Repositories.ServiceCapabilities;
using MeasurementCommon.Storage.Repositories.ServiceCapabilities;
using Measurement.Storage.Repositories.Settings;
using MeasurementCommon.Storage.Repositories.Settings.Interfaces;
using Measurement.Storage.Repositories.Standards;
using MeasurementCommon.Storage.Repositories.Standards.Interfaces;
using Measurement.Storage.Repositories.Tools;
using MeasurementCommon.Storage.Repositories.Tools.Interfaces;
using Measurement.Storage.Repositories.Uncertainties;
using MeasurementCommon.Storage.Repositories.Uncertainties.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Services;
using SimpleInjector;
using IMeasurementUnitOfWork = MeasurementCommon.Storage.Persistence.Uow.IMeasurementUnitOfWork; 

namespace Measurement.Storage.Infrastructure
{
	/// <summary>
	/// Its single entry point, Register, must run before the container is first used, because
	/// SimpleInjector refuses new registrations once it has resolved anything.
	/// </summary>
	public sealed class DependencyRegistrar : IDependencyRegistrar
	{
		public void Register(Container container)
		{
			// Repositories are added before services only for readability. A service's constructor
			// dependencies are looked up at resolve time, not at registration time.
			RegisterRepositories(container);
			RegisterServices(container);
		}
		private static void RegisterServices(Container container)
		{
			// The measurement context is scoped. Every service resolved in the same scope
			// therefore sees the same instance and any state held on it.
			container.Register<IMeasurementContext, MeasurementContext>(Lifestyle.Scoped);

			// These services deal with measurement sets, points, point tolerances, tools and point
			// tool ranges. Each is scoped, so one instance serves the whole scope.
			container.Register<IMeasurementSetService, MeasurementSetService>(Lifestyle.Scoped);
			container.Register<IMeasurementPointService, MeasurementPointService>(Lifestyle.Scoped);
			container.Register<IMeasurementPointToleranceService, MeasurementPointToleranceService>(Lifestyle.Scoped);
			container.Register<IMeasurementToolService, MeasurementToolService>(Lifestyle.Scoped);
			container.Register<IMeasurementPointToolRangeService, MeasurementPointToolRangeService>(Lifestyle.Scoped);

			// This group covers batches, measurements, conditions, fields, uncertainty and
			// employee tool selections, also scoped.
			container.Register<IMeasurementBatchService, MeasurementBatchService>(Lifestyle.Scoped);
			container.Register<IMeasurementService, MeasurementService>(Lifestyle.Scoped);
			container.Register<IMeasurementConditionService, MeasurementConditionService>(Lifestyle.Scoped);
			container.Register<IMeasurementFieldService, MeasurementFieldService>(Lifestyle.Scoped);
			container.Register<IMeasurementUncertaintyService, MeasurementUncertaintyService>(Lifestyle.Scoped);
			container.Register<IEmployeeToolSelectionService, EmployeeToolSelectionService>(Lifestyle.Scoped);



			// The init and command services are registered like the others. Whatever they depend
			// on is filled in when they are resolved.
			container.Register<IMeasurementInitService, MeasurementInitService>(Lifestyle.Scoped);
			container.Register<IMeasurementCommandService, MeasurementCommandService>(Lifestyle.Scoped);

			container.Register<ISettingService, SettingService>(Lifestyle.Scoped);
			// No lifestyle is given here, so these two order services take the container's default
			// lifestyle. That is transient unless the container options change it, which means a
			// new instance on each resolve.
			container.Register<IServiceOrderItemService, ServiceOrderItemService>();
			container.Register<IServiceOrderNoteService, ServiceOrderNoteService>();
		}
		 
		
		private static void RegisterRepositories(Container container)
		{
			// The EF Core context is registered as its concrete type with a scoped lifestyle.
			// Every component in the scope that asks for MeasurementDbContext gets the same
			// instance, so their tracked changes are saved together.
			container.Register<MeasurementDbContext>(Lifestyle.Scoped);
			// IMeasurementUnitOfWork is the alias declared among the usings. It binds the
			// MeasurementCommon interface even though both Uow namespaces are imported.
			container.Register<IMeasurementUnitOfWork, MeasurementUnitOfWork>(Lifestyle.Scoped);
			 
			// This open generic registration closes on demand. For example, a request for
			// IBaseMeasurementRepository<AssetVendor> yields a scoped
			// BaseMeasurementRepository<AssetVendor>, with no per-entity line needed.
			container.Register(typeof(IBaseMeasurementRepository<>), typeof(BaseMeasurementRepository<>), Lifestyle.Scoped);

			// These repositories cover measurements, batches, sets, points and their tool ranges
			// and tolerances, tools, conditions and condition factors, tool selections, fields,
			// service measurements, service parameters and uncertainty.
			container.Register<IMeasurementRepository, MeasurementRepository>(Lifestyle.Scoped);
			container.Register<IMeasurementBatchRepository, MeasurementBatchRepository>(Lifestyle.Scoped);
			container.Register<IMeasurementSetRepository, MeasurementSetRepository>(Lifestyle.Scoped);
			container.Register<IMeasurementPointRepository, MeasurementPointRepository>(Lifestyle.Scoped);
			container.Register<IMeasurementPointToolRangeRepository, MeasurementPointToolRangeRepository>(Lifestyle.Scoped);
			container.Register<IMeasurementPointToleranceRepository, MeasurementPointToleranceRepository>(Lifestyle.Scoped);
			container.Register<IMeasurementToolRepository, MeasurementToolRepository>(Lifestyle.Scoped);
			container.Register<IMeasurementConditionRepository, MeasurementConditionRepository>(Lifestyle.Scoped);
			container.Register<IMeasurementConditionFactorRepository, MeasurementConditionFactorRepository>(Lifestyle.Scoped);
			container.Register<IEmployeeToolSelectionRepository, EmployeeToolSelectionRepository>(Lifestyle.Scoped);
			container.Register<IMeasurementFieldRepository, MeasurementFieldRepository>(Lifestyle.Scoped);
			container.Register<IServiceMeasurementRepository, ServiceMeasurementRepository>(Lifestyle.Scoped);
			container.Register<IServiceParameterRepository, ServiceParameterRepository>(Lifestyle.Scoped);
			container.Register<IUncertaintyRepository, UncertaintyRepository>(Lifestyle.Scoped);

			// These two repositories serve service orders and their items.
			container.Register<IServiceOrderItemRepository, ServiceOrderItemRepository>(Lifestyle.Scoped);
			container.Register<IServiceOrderRepository, ServiceOrderRepository>(Lifestyle.Scoped);

			// The reference data for standards, specifications, products, assets, tools and their
			// ranges, error corrections, preferences, environment factors, client vendors and
			// service measurement fields is registered here.
			container.Register<IStandardRepository, StandardRepository>(Lifestyle.Scoped);
			container.Register<ISpecificationRepository, SpecificationRepository>(Lifestyle.Scoped);
			container.Register<IProductRepository, ProductRepository>(Lifestyle.Scoped);
			container.Register<IAssetAttributeRepository, AssetAttributeRepository>(Lifestyle.Scoped);
			container.Register<IAssetStandardRepository, AssetStandardRepository>(Lifestyle.Scoped);
			container.Register<IAssetRepository, AssetRepository>(Lifestyle.Scoped);
			container.Register<IToolAttributeRepository, ToolAttributeRepository>(Lifestyle.Scoped);
			container.Register<IToolRangeRepository, ToolRangeRepository>(Lifestyle.Scoped);
			container.Register<IToolRepository, ToolRepository>(Lifestyle.Scoped);
			container.Register<IToolErrorCorrectionRepository, ToolErrorCorrectionRepository>(Lifestyle.Scoped);
			container.Register<IToolPreferenceRepository, ToolPreferenceRepository>(Lifestyle.Scoped);
			container.Register<IToolRangeAttributeRepository, ToolRangeAttributeRepository>(Lifestyle.Scoped);
			container.Register<IEnvironmentFactorRepository, EnvironmentFactorRepository>(Lifestyle.Scoped);
			container.Register<IClientVendorRepository, ClientVendorRepository>(Lifestyle.Scoped);
			container.Register<IServiceMeasurementFieldRepository, ServiceMeasurementFieldRepository>(Lifestyle.Scoped);

			// These two repositories serve settings and parameters.
			container.Register<ISettingRepository, SettingRepository>(Lifestyle.Scoped);
			container.Register<IParameterRepository, ParameterRepository>(Lifestyle.Scoped);

			container.Register<IEnvironmentRepository, EnvironmentRepository>(Lifestyle.Scoped);
			container.Register<IServiceLevelRepository, ServiceLevelRepository>(Lifestyle.Scoped);
			
			// The status and status-history repositories for order items are also scoped, so they
			// share the same context within a scope.
			container.Register<IServiceOrderItemStatusHistoryRepository, ServiceOrderItemStatusHistoryRepository>(Lifestyle.Scoped);
			container.Register<IServiceOrderItemStatusRepository, ServiceOrderItemStatusRepository>(Lifestyle.Scoped);
		}
	}
}
