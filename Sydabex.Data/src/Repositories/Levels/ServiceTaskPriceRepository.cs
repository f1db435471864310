/*
 * Builds price views for service tasks from task price rows and splits them into two lists: tasks
 * priced on a service group's levels and tasks offered as options of one level. Both public
 * queries start from one shared private query. That query fixes the pricing set, drops rows whose
 * task or service type is deleted, and projects each row with its task, level, option and category
 * data. Each public method then narrows it by group or level and by availability, and runs it.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Models.ServiceTasks;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Levels
{
    /// <summary>
    /// Reads ServiceTaskPrice rows through the Source query of the base repository and adds no
    /// write methods of its own.
    /// </summary>
    internal sealed class ServiceTaskPriceRepository : Repository<ServiceTaskPrice>, IServiceTaskPriceRepository
    {
        /// <summary>
        /// Only hands the context to the base repository; the class keeps no state of its own.
        /// </summary>
        public ServiceTaskPriceRepository(DatabaseContext context) : base(context)
        {
        }

        /// <summary>
        /// Level views only include tasks available to Both; OptionOnly and LevelOrOption are
        /// excluded here.
        /// </summary>
        public Task<List<ServiceTaskPricingView>> GetServiceTaskPricingViewsForLevelsAsync(int serviceGroupId, int? servicePricingId)
        {
            // The availability filter works on the projected Availability, which the view copies
            // from ServiceTask.Availability; the int casts compare the two enum values by number.
            // Example: a task set to OptionOnly in group 4 passes the shared query but is dropped
            // here.
            return GetServiceTaskPricingViewQuery(servicePricingId)
                .Where(item => item.ServiceGroupId == serviceGroupId)
                .Where(item => (int) item.Availability == (int) Core.Lib.Enums.ServiceTaskAvailability.Both)
                .ToListAsync();
        }

        /// <summary>
        /// Option views take OptionOnly and LevelOrOption but not Both, so this list and the level
        /// list never share a task.
        /// </summary>
        public async Task<List<ServiceTaskPricingView>> GetServiceTaskPricingViewsForOptionsAsync(int serviceLevelId, int? servicePricingId)
        {
            // This filters by level rather than by group, so options of other levels in the same
            // group are not returned.
            return await GetServiceTaskPricingViewQuery(servicePricingId)
                .Where(item => item.ServiceLevelId == serviceLevelId)
                .Where(item => (int)item.Availability == (int)Core.Lib.Enums.ServiceTaskAvailability.OptionOnly || (int)item.Availability == (int)Core.Lib.Enums.ServiceTaskAvailability.LevelOrOption)
                .ToListAsync();
        }

        /// <summary>
        /// A null servicePricingId compares with == inside the expression, which EF Core translates
        /// to IS NULL, so null selects the base prices with no pricing set.
        /// </summary>
        private IQueryable<ServiceTaskPricingView> GetServiceTaskPricingViewQuery(int? servicePricingId)
        {
            // Rows without a service type are kept, and a row whose type is deleted is dropped.
            // For a task with no option, PriceByCategory defaults to true while PriceByChannel and
            // PriceByAttribute default to false, so a level task gives true, false, false.
            // IsClient is true when the row's pricing set has a client pricing entry with the same
            // pricing id.
            return Source
                .Where(item => item.ServicePricingId == servicePricingId)
                .Where(item => !item.ServiceTask.IsDeleted)
                .Where(item => item.ServiceTypeId == null || !item.ServiceType.IsDeleted) //! check if service type is deleted, then don't get the price
                .Where(item => (int) item.ServiceTask.Availability == (int) Core.Lib.Enums.ServiceTaskAvailability.Both || (int) item.ServiceTask.Availability == (int) Core.Lib.Enums.ServiceTaskAvailability.OptionOnly || (int) item.ServiceTask.Availability == (int) Core.Lib.Enums.ServiceTaskAvailability.LevelOrOption)
                .Where(item => item.ServicePricingId == servicePricingId)
                .Select(item => new ServiceTaskPricingView()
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
                    IsClient = item.ServicePricing.ClientServicePricings.Any(i => i.ServicePricingId == servicePricingId),
                    Availability = item.ServiceTask.Availability,
                    PriceByCategory = item.ServiceTask.ServiceOption == null || item.ServiceTask.ServiceOption.PriceByCategory,
                    PriceByChannel = item.ServiceTask.ServiceOption != null && item.ServiceTask.ServiceOption.PriceByChannel,
                    PriceByAttribute = item.ServiceTask.ServiceOption != null && item.ServiceTask.ServiceOption.PriceByAttribute,
                    AttributeName = item.AttributeName,
                    IsHourly = item.IsHourly,
                    Price = item.Price
                });
        }
    }
}
