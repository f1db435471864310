/*
 * Declares environment factor data access, with one asynchronous query returning factor views for
 * a single environment id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Measurements.Sandbox;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Sites;

namespace Sydabex.Data.Repositories.Interfaces.Companies
{
    public interface IEnvironmentFactorRepository : IRepository<EnvironmentFactor>
    {
        Task<List<EnvironmentFactorView>> GetEnvironmentFactorViewsByEnvironmentAsync(int environmentId);
    }
}
