/*
 * Exposes ServiceLevel records through the shared measurement repository base, bound to the given
 * MeasurementDbContext; it adds no queries of its own, so its behaviour comes entirely from the
 * base class.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.ServiceCapabilities;

namespace Measurement.Storage.Repositories.ServiceCapabilities
{
    public class ServiceLevelRepository : BaseMeasurementRepository<ServiceLevel>, IServiceLevelRepository
    {
        public ServiceLevelRepository(MeasurementDbContext context) : base(context) { }
    }
}
