/*
 * Builds, for chosen service task prices, a view listing each price's attribute name with its
 * per-value prices. The constructor passes the EF context to the base repository and keeps an
 * order unit of work. The query reaches both the price repository and this repository through that
 * unit of work. The attribute list is a subquery inside the same projection, and nothing runs
 * until ToListAsync.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Models.ServiceTaskPrices;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrder.Storage.Persistence.Contexts;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ServiceOrderCommon.Domain.Models.Pricing;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Pracing.Interfaces;

namespace ServiceOrder.Storage.Repositories.Pricing
{

    public class ServiceTaskPriceAttributeRepository : BaseOrderRepository<ServiceTaskPriceAttribute>, IServiceTaskPriceAttributeRepository
    {

        #region Constructor

        /// <summary>
        /// Gives access to sibling repositories; the view query reads their Source sets rather than
        /// this repository's base context.
        /// </summary>
        private readonly IOrderUnitOfWork _uow;
        public ServiceTaskPriceAttributeRepository(OrderDbContext context, IOrderUnitOfWork uow)
            : base(context)
        {
            _uow = uow;
        }

        #endregion

        #region Methods

        /// <summary>
        /// For ids {5, 7} where only price 5 passes the filter, the result is one view for 5; a
        /// price with no attribute rows gets an empty Attributes list, and an empty id array gives
        /// an empty result.
        /// </summary>
        public async Task<List<ServiceTaskPriceAttributesView>> GetServiceTaskPricesAttributesViewsAsync(int[] serviceTaskPriceIds)
        {
            // Only prices whose task option is priced by attribute are returned; other ids in
            // serviceTaskPriceIds are dropped without error.
            return await _uow.ServiceTaskPriceRepository.Source
                .Where(item => serviceTaskPriceIds.Contains(item.Id) && item.ServiceTask.ServiceOption.PriceByAttribute)
                .Select(serviceTaskPrice => new ServiceTaskPriceAttributesView
                {
                    ServiceTaskPriceId = serviceTaskPrice.Id,
                    ServiceTaskPriceAttributeName = serviceTaskPrice.AttributeName,
                    Attributes = _uow.ServiceTaskPriceAttributeRepository.Source.Where(item => item.ServiceTaskPriceId == serviceTaskPrice.Id).Select(item => new ServiceTaskPriceAttributesView.AttributePriceView
                    {
                        AttributeValue = item.AttributeValue,
                        Price = item.Price
                    }).ToList()
                })
                .ToListAsync();
        }

        #endregion

    }
}
