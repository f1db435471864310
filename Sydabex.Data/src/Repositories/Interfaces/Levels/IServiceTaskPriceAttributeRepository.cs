/*
 * Extends the ServiceTaskPriceAttribute repository with a batch query. It takes an array of
 * service task price ids and returns one ServiceTaskPriceAttributesView list, so attributes for
 * many prices come back from a single awaited call.
 */
using Sydabex.Core.Lib.Models.ServiceTaskPrices;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Levels;

public interface IServiceTaskPriceAttributeRepository : IRepository<ServiceTaskPriceAttribute>
{
    Task<List<ServiceTaskPriceAttributesView>> GetServiceTaskPricesAttributesViewsAsync(int[] serviceTaskPriceIds);
}
