/*
 * Declares one awaitable call that takes no arguments and returns a list of ParameterView objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Tools;

namespace Sydabex.Services.Services.Parameters.Interfaces
{
    public interface IParameterService
    {
        Task<List<ParameterView>> GetParameterViewsAsync();
    }
}
