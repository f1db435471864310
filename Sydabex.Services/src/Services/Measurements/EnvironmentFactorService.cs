/*
 * Reads the factor views of one measurement environment by passing the environment id unchanged to
 * the factor repository through the unit of work, with no checks of its own.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Measurements.Sandbox;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Services.Services.Measurements.Interfaces;

namespace Sydabex.Services.Services.Measurements
{
    internal sealed class EnvironmentFactorService : IEnvironmentFactorService
    {
        private readonly IUnitOfWork _uow;

        public EnvironmentFactorService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public Task<List<EnvironmentFactorView>> GetEnvironmentFactorViewsByEnvironmentAsync(int environmentId)
        {
            return _uow.EnvironmentFactorRepository.GetEnvironmentFactorViewsByEnvironmentAsync(environmentId);
        }
    }
}
