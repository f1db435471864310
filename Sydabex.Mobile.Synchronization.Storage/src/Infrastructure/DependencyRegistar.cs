/*
 * Registers the storage layer's database context, unit of work and repositories with a
 * SimpleInjector container. Every registration uses the scoped lifestyle, so each service gets one
 * instance per active scope.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Persistance.Uow;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Context;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Mobile.Synchronization.Storage.Repositories;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;
using SimpleInjector;

namespace Sydabex.Mobile.Synchronization.Storage.Infrastructure
{
    class DependencyRegistar : IDependencyRegistrar
    {
        /// <summary>
        /// SimpleInjector locks the container after its first resolution, so this must run before
        /// then, and scoped services resolve only inside an active scope.
        /// </summary>
        public void Register(Container container)
        {
            // Register Database Context.
            container.Register<SynchronizationContext>(Lifestyle.Scoped);

            // Register UnitOfWork.
            container.Register<ISyncUnitOfWork, SyncUnitOfWork>(Lifestyle.Scoped);

            // Register Repositories
            container.Register<IDeletedEntityLookupRepository, DeletedEntityLookupRepository>(Lifestyle.Scoped);
            container.Register<IEmployeeToolSelectionRepository, EmployeeToolSelectionRepository>(Lifestyle.Scoped);
            container.Register<ISyncRepository, SyncRepository>(Lifestyle.Scoped);

            // Open generic mapping: for example, ISynchronizationRepository<Tool> resolves to
            // SynchronizationRepository<Tool>.
            container.Register(typeof(ISynchronizationRepository<>),
                typeof(SynchronizationRepository<>),
                Lifestyle.Scoped);

            // Same open generic pattern as above, for ISyncNewRepository<T>.
            container.Register(typeof(ISyncNewRepository<>),
                typeof(SyncNewRepository<>),
                Lifestyle.Scoped);
        }
    }
}
