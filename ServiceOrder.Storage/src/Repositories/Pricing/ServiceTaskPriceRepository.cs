/*
 * Looks up the task prices that belong to both a set of service tasks and a set of price lists,
 * and flattens each match into a pricing view. Rows are kept only when the task is not deleted,
 * the price either has no service type or one that is not deleted, and the task's availability is
 * one of three scopes: all scope, any installation or laboratory. The class keeps no state of its
 * own and reads through the base repository's Source.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.ServiceTasks;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrder.Storage.Persistence.Contexts;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ServiceOrderCommon.Domain.Models.Pricing;
using ServiceOrderCommon.Storage.Repositories.Pracing.Interfaces;

namespace ServiceOrder.Storage.Repositories.Pricing
{
    public class ServiceTaskPriceRepository : BaseOrderRepository<ServiceTaskPrice>, IServiceTaskPriceRepository
    {

        #region Constructor

        public ServiceTaskPriceRepository(OrderDbContext context)
            : base(context)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// When the task has no service option, PriceByCategory comes out true while PriceByChannel
        /// and PriceByAttribute come out false, so such prices are treated as priced by category
        /// only. IsClient is true when the price's list has at least one client assignment tied to
        /// that list, so it marks client-specific lists rather than default ones. A price with no
        /// service type still passes the filters, since only the deleted check depends on the type.
        /// </summary>
        public async Task<List<ServiceTaskPricingView>> GetTaskPricingViewsAsync(int[] serviceTaskIds, int[] servicePricingIds)
        {
            // Both id arrays go into SQL IN clauses; an empty array gives an empty result.
            return await Source
                .Where(item => !item.ServiceTask.IsDeleted)
                .Where(item => !item.ServiceTypeId.HasValue || !item.ServiceType.IsDeleted)
                .Where(item => item.ServiceTask.Availability == ServiceTaskAvailability.ForAllScope ||
                               item.ServiceTask.Availability == ServiceTaskAvailability.ForAnyInstallation ||
                               item.ServiceTask.Availability == ServiceTaskAvailability.ForLaboratory)
                .Where(item => servicePricingIds.Contains(item.ServicePricingId))
                .Where(item => serviceTaskIds.Contains(item.ServiceTaskId))
                .Select(item => new ServiceTaskPricingView
                {
                    ServiceTaskPriceId = item.Id,
                    ServiceGroupId = item.ServiceTask.ServiceLevel.ServiceGroupId,
                    ServicePricingId = item.ServicePricingId,
                    ServiceTaskId = item.ServiceTaskId,
                    ServiceLevelId = item.ServiceTask.ServiceLevelId,
                    ServiceOptionId = item.ServiceTask.ServiceOptionId,
                    ServiceTypeId = item.ServiceTypeId,
                    CategoryId = item.ServiceType.CategoryId,
                    ParentCategoryId = item.ServiceType.Category.ParentCategoryId,
                    IsClient = item.ServicePricing.ClientServicePricings.Any(i => i.ServicePricingId == item.ServicePricingId),
                    Availability = item.ServiceTask.Availability,
                    PriceByCategory = item.ServiceTask.ServiceOption == null || item.ServiceTask.ServiceOption.PriceByCategory,
                    PriceByChannel = item.ServiceTask.ServiceOption != null && item.ServiceTask.ServiceOption.PriceByChannel,
                    PriceByAttribute = item.ServiceTask.ServiceOption != null && item.ServiceTask.ServiceOption.PriceByAttribute,
                    AttributeName = item.AttributeName,
                    IsHourly = item.IsHourly,
                    Price = item.Price
                })
                .ToListAsync();
        }

        #endregion

    }
}
