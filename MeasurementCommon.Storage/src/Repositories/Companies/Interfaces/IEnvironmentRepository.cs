using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;
using MEnvironment = MeasurementCommon.Domain.Models.Environment;

namespace MeasurementCommon.Storage.Repositories.Companies.Interfaces
{
    /// <summary>
    /// The environment lookups return 0, not null, when nothing matches, so 0 must never be used as
    /// a real environment id.
    /// </summary>
    public interface IEnvironmentRepository : IBaseMeasurementRepository<MEnvironment>
    {
        /// <summary>
        /// Retrieves the environment ID associated with the given measurement identifier.
        /// Returns 0 if no environment is found.
        /// </summary>
        /// <param name="measurementId">The identifier of the measurement.</param>
        /// <returns>The environment identifier; or 0 if not found.</returns>
        Task<int> GetEnvironmentIdByMeasurementAsync(int measurementId);

        /// <summary>
        /// Retrieves the environment ID associated with the specified service order item identifier.
        /// Returns 0 if no environment is found
        /// </summary>
        /// <param name="serviceOrderItemId">The identifier of the service order item.</param>
        /// <returns>The environment identifier; or 0 if not found.</returns>
         Task<int> GetEnvironmentIdByServiceOrderItemAsync(int serviceOrderItemId);
    }
}
