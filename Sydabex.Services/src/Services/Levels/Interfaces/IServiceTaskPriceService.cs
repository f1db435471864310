using Sydabex.Services.Descriptors.Levels;
using Sydabex.Services.Views;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Levels.Interfaces
{
    /// <summary>
    /// Prices for options or for levels; the two descriptors differ in their scoping field.
    /// </summary>
    public interface IServiceTaskPriceService
    {
        /// <summary>
        /// Gets the service task prices and task info for options.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        Task<List<ServiceTaskPriceInfo>> GetServiceTaskPricesForOptionsAsync(GetServiceTaskPricesForOptionsDescriptor descriptor);

        /// <summary>
        /// Gets the service task prices and task info for levels.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        Task<List<ServiceTaskPriceInfo>> GetServiceTaskPricesForLevelsAsync(GetServiceTaskPricesForLevelsDescriptor descriptor);
    }
}
