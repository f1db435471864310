/*
 * Lists the environment factor views that belong to one environment, using the measurement sandbox
 * view type.
 */
using Sydabex.Core.Lib.Measurements.Sandbox;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Measurements.Interfaces
{
    public interface IEnvironmentFactorService
    {
        Task<List<EnvironmentFactorView>> GetEnvironmentFactorViewsByEnvironmentAsync(int environmentId);
    }
}
