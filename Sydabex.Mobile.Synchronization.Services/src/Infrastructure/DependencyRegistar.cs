/*
 * Wires the mobile synchronization layer into a SimpleInjector container by mapping each sync,
 * data-request, manager, queue and reservation interface to its concrete class. Every mapping uses
 * the scoped lifestyle, so classes resolved within one scope share one instance each. Register
 * must run before the container is first used, since SimpleInjector locks registrations after
 * that.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Synchronization.Services.Managers;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.Sync;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using SimpleInjector;

namespace Sydabex.Mobile.Synchronization.Services.Infrastructure
{
    internal sealed class DependencyRegistar : IDependencyRegistrar
    {
        /// <summary>
        /// Calling this twice on one container throws, because SimpleInjector rejects a second
        /// registration of the same interface unless overriding is enabled.
        /// </summary>
        public void Register(Container container)
        {
            // With the scoped lifestyle, resolving any of these outside an active scope throws,
            // and a singleton that depends on one fails verification as a lifestyle mismatch.
            container.Register<ISyncMeasurementService, SyncMeasurementService>(Lifestyle.Scoped);
            container.Register<ISyncOrderService, SyncOrderService>(Lifestyle.Scoped);
            container.Register<ISyncAssetService, SyncAssetService>(Lifestyle.Scoped);
            // The qualified name binds the ISyncService under Services.Sync.Interfaces, not a
            // same-named type from another imported namespace.
            container.Register<Services.Sync.Interfaces.ISyncService, SyncService>(Lifestyle.Scoped);
            container.Register<ISyncCompanyService, SyncCompanyService>(Lifestyle.Scoped);
            container.Register<ISyncManager, SyncManager>(Lifestyle.Scoped);
            container.Register<IClientManager, ClientManager>(Lifestyle.Scoped);
            container.Register<ICompanyManager, CompanyManager>(Lifestyle.Scoped);
            container.Register<ISyncClientsService, SyncClientsService>(Lifestyle.Scoped);
            container.Register<IOrderService, OrderService>(Lifestyle.Scoped);
            container.Register<IMeasurementService, MeasurementService>(Lifestyle.Scoped);
            container.Register<ICompanyService, CompanyService>(Lifestyle.Scoped);
            container.Register<IAssetService, AssetService>(Lifestyle.Scoped);
            container.Register<ICommonService, CommonService>(Lifestyle.Scoped);
            container.Register<ISiteService, SiteService>(Lifestyle.Scoped);
            container.Register<ILevelService, LevelService>(Lifestyle.Scoped);
            container.Register<IProductService, ProductService>(Lifestyle.Scoped);
            container.Register<IStandardService, StandardService>(Lifestyle.Scoped);
            container.Register<IScheduleService, ScheduleService>(Lifestyle.Scoped);
            container.Register<IOfflineOrderNumberService, OfflineOrderNumberService>(Lifestyle.Scoped);
            
            container.Register<ISynchronizationQueueManager, SynchronizationQueueManager>(Lifestyle.Scoped);

            container.Register<IDataReservationService, DataReservationService>(Lifestyle.Scoped);
            container.Register<IDataCollisionService, DataCollisionService>(Lifestyle.Scoped);

            // Order here does not matter, since dependencies are resolved at resolve time and can
            // refer to types registered anywhere in this method.
            container.Register<ISyncSessionService, SyncSessionService>(Lifestyle.Scoped);
            container.Register<IServiceAgreementService, ServiceAgreementService>(Lifestyle.Scoped);
        }
    }
}
