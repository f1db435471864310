/*
 * Declares service measurement data access, with only the members inherited from
 * IRepository<ServiceMeasurement>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Interfaces.Services
{
    public interface IServiceMeasurementRepository : IRepository<ServiceMeasurement>
    {
    }
}
