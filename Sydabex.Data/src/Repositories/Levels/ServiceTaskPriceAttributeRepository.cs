/*
 * Builds a list of attribute prices for each service task price in a given set of IDs. A first
 * query keeps only the prices whose service option is priced by attribute. A second query fetches
 * attribute rows for the IDs that survive, and the two results are joined in memory into one view
 * per price.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Extensions;
using Sydabex.Core.Lib.Models.ServiceTaskPrices;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Data.Views.Levels;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Levels
{
    internal sealed class ServiceTaskPriceAttributeRepository : Repository<ServiceTaskPriceAttribute>, IServiceTaskPriceAttributeRepository
    {
        private readonly IUnitOfWork _uow;

        public ServiceTaskPriceAttributeRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        public async Task<List<ServiceTaskPriceAttributesView>> GetServiceTaskPricesAttributesViewsAsync(int[] serviceTaskPriceIds)
        {
            var result = new List<ServiceTaskPriceAttributesView>();

            // Example: given IDs 1, 2 and 3 where only price 3's service option has
            // PriceByAttribute = 1, only price 3 comes back, and IDs with no matching row drop out
            // without error.
            var serviceTaskPricesSql = $@"SELECT
stp.Id AS ServiceTaskPriceId,
stp.ServiceTaskId AS ServiceTaskId,
stp.AttributeName AS ServiceTaskPriceAttributeName

FROM ServiceTaskPrice AS stp

JOIN ServiceTask AS st ON stp.ServiceTaskId = st.Id
JOIN ServiceOption AS so ON st.ServiceOptionId = so.Id

WHERE
stp.Id IN ({serviceTaskPriceIds.ToStringIds()}) AND
so.PriceByAttribute = 1";

            var serviceTaskPrices = await _uow.QueryAsync<TaskPriceAttributeView>(serviceTaskPricesSql);

            // check the query conditions
            var serviceTaskPrincesIds = serviceTaskPrices.Select(item => item.ServiceTaskPriceId).ToArray();

            // Uses the filtered IDs from the first query rather than the input array, so
            // attributes of prices not priced by attribute are never loaded.
            var serviceTaskPricesAttributesSql = $@"SELECT
stpa.ServiceTaskPriceId AS ServiceTaskPriceId,
stpa.AttributeValue AS AttributeValue,
stpa.Price AS Price

FROM ServiceTaskPriceAttribute AS stpa

WHERE
stpa.ServiceTaskPriceId IN ({serviceTaskPrincesIds.ToStringIds()})";

            var serviceTaskPricesAttributes = await _uow.QueryAsync<ServiceTaskPriceAttributeView>(serviceTaskPricesAttributesSql);

            // Result order follows the first query's row order. Each price scans the whole
            // attribute list, and a price with no attribute rows still gets an entry with an empty
            // Attributes list.
            foreach (var serviceTaskPrice in serviceTaskPrices)
            {
                var serviceTaskPriceAttributes = serviceTaskPricesAttributes.Where(item => item.ServiceTaskPriceId == serviceTaskPrice.ServiceTaskPriceId).ToList();

                result.Add(new ServiceTaskPriceAttributesView
                {
                    ServiceTaskPriceId = serviceTaskPrice.ServiceTaskPriceId,
                    ServiceTaskPriceAttributeName = serviceTaskPrice.ServiceTaskPriceAttributeName,
                    Attributes = serviceTaskPriceAttributes.Select(item => new ServiceTaskPriceAttributesView.AttributePriceView()
                    {
                        AttributeValue = item.AttributeValue,
                        Price = item.Price
                    }).ToList()
                });
            }

            return result;
        }
    }
}
