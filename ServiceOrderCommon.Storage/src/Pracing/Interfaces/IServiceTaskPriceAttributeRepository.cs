/*
 * Adds to the shared int-keyed repository for ServiceTaskPriceAttribute one batch query that takes
 * an array of service task price ids and returns a list of ServiceTaskPriceAttributesView records.
 */
using Sydabex.Core.Lib.Models.ServiceTaskPrices;
using ServiceOrderCommon.Domain.Models.Pricing;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Pracing.Interfaces
{
    public interface IServiceTaskPriceAttributeRepository : IBaseOrderRepository<ServiceTaskPriceAttribute>
    {
        Task<List<ServiceTaskPriceAttributesView>> GetServiceTaskPricesAttributesViewsAsync(int[] serviceTaskPriceIds);
    }
}
