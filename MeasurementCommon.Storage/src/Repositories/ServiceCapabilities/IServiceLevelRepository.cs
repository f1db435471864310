using MeasurementCommon.Domain.Models.ServiceCapabilities;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;

namespace MeasurementCommon.Storage.Repositories.ServiceCapabilities
{
    /// <summary>
    /// Service levels through the base repository operations only.
    /// </summary>
    public interface IServiceLevelRepository : IBaseMeasurementRepository<ServiceLevel>
    {
    }
}
