/*
 * Registers the reporting storage types with a SimpleInjector container, each with the scoped
 * lifestyle, so anything resolved within one scope that takes a ReportingDbContext receives the
 * same context instance.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Reporting.Storage.Persistance.Context;
using Sydabex.Mobile.Reporting.Storage.Persistance.Uow;
using Sydabex.Mobile.Reporting.Storage.Repositories;
using Sydabex.Mobile.Reporting.Storage.Repositories.Base;
using Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces;
using SimpleInjector;

namespace Sydabex.Mobile.Reporting.Storage.Infrastructure
{
    internal sealed class DependencyRegistar : IDependencyRegistrar
    {
        public void Register(Container container)
        {
            container.Register<ReportingDbContext>(Lifestyle.Scoped);
            // Open generic mapping: a request for IBaseReportingRepository of any entity type is
            // served by BaseReportingRepository closed over that same type.
            container.Register(typeof(IBaseReportingRepository<>), typeof(BaseReportingRepository<>), Lifestyle.Scoped);
            container.Register<IReportingUnitOfWork, ReportingUnitOfWork>(Lifestyle.Scoped);
            container.Register<IAttributeRepository, AttributeRepository>(Lifestyle.Scoped);
            container.Register<IReportRepository, ReportRepository>(Lifestyle.Scoped);
            container.Register<IServiceOrderRepository, ServiceOrderRepository>(Lifestyle.Scoped);
        }
    }
}
