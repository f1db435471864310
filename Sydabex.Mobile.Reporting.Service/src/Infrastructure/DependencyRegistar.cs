/*
 * Registers the reporting service's data services, report facades and name service with a Simple
 * Injector container. Each interface is paired with exactly one implementation under the scoped
 * lifestyle, so one instance is shared per scope.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Reporting.Service.Reports;
using Sydabex.Mobile.Reporting.Service.Reports.Interfaces;
using Sydabex.Mobile.Reporting.Service.Services;
using Sydabex.Mobile.Reporting.Service.Services.Interface;
using SimpleInjector;

namespace Sydabex.Mobile.Reporting.Service.Infrastructure;

internal sealed class DependencyRegistar : IDependencyRegistrar
{
    /// <summary>
    /// Simple Injector rejects a second registration of the same interface and rejects registration
    /// after the container is locked, so this must run once per container before anything is
    /// resolved.
    /// </summary>
    public void Register(Container container)
    {
        container.Register<IAttributeService, AttributeService>(Lifestyle.Scoped);
        container.Register<IMeasurementService, MeasurementService>(Lifestyle.Scoped);
        container.Register<IOrderService, OrderService>(Lifestyle.Scoped);
        container.Register<IReportService, ReportService>(Lifestyle.Scoped);

        // Scoped registrations resolve only inside an active scope, so facades must be resolved
        // within one.
        container.Register<IAssetDetailFacade, AssetDetailFacade>(Lifestyle.Scoped);
        container.Register<IAssetSummaryFacade, AssetSummaryFacade>(Lifestyle.Scoped);
        container.Register<IOrderSummaryFacade, OrderSummaryFacade>(Lifestyle.Scoped);
        container.Register<IOrderDetailFacade, OrderDetailFacade>(Lifestyle.Scoped);

        container.Register<IReportNameService, ReportNameService>(Lifestyle.Scoped);
    }
}
