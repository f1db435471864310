/*
 * Reads service tasks through the base repository's Source query and flattens them into view
 * objects for three lookups. Each method filters Source by company, availability and deletion
 * flags, maps each row with Select, and runs it with ToListAsync, so filtering and projection
 * become one database query. The methods share no state beyond the context given to the
 * constructor. Each call builds a new list, which is empty when no row matches.
 */
using Sydabex.Core.Lib.Models.Services;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.ServiceTasks;
using Sydabex.Data.Views.ServiceTasks;
using Sydabex.Entities.Levels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.ServiceTasks
{
    internal sealed class ServiceTaskRepository : Repository<ServiceTask>, IServiceTaskRepository
    {
        public ServiceTaskRepository(DatabaseContext context)
            : base(context)
        {
        }

        #region Public methods

        /// <summary>
        /// Lists tasks for the given levels within one company, limited to four availability
        /// values. Tasks with no option are kept, but tasks whose option is deleted are dropped. An
        /// empty serviceLevelIds array matches no row, so the result is an empty list.
        /// </summary>
        public async Task<List<ServiceTaskInfoView>> GetServiceTaskInfoViewsAsync(int[] serviceLevelIds, int companyId)
        {
            // The array Contains call is translated into a SQL IN list over ServiceLevelId. The
            // availability test keeps Published, ForApprovalComment, AlwaysChecked and
            // WorkOrderAndQuoteOnly tasks and excludes every other value.
            var query = Source
                .Where(item => !item.IsDeleted
                                && item.ServiceLevel.ServiceGroup.CompanyId == companyId
                                && serviceLevelIds.Contains(item.ServiceLevelId)
                                && (item.ServiceOption == null || !item.ServiceOption.IsDeleted)
                                && (item.Availability == Core.Lib.Enums.ServiceTaskAvailability.Published
                                    || item.Availability == Core.Lib.Enums.ServiceTaskAvailability.ForApprovalComment
                                    || item.Availability == Core.Lib.Enums.ServiceTaskAvailability.AlwaysChecked
                                    || item.Availability == Core.Lib.Enums.ServiceTaskAvailability.WorkOrderAndQuoteOnly))
                .Include(item => item.ServiceOption);

            // When a task has no option, the option-based fields fall back to fixed values.
            // PriceByCategory becomes true, PriceByChannel, PriceByAttribute and HideFromChecklist
            // become false, the option name and description become null, and DisplayOrder becomes
            // 0. For example, a level-only task reports PriceByCategory true and PriceByChannel
            // false.
            return await query
                .Select(item => new ServiceTaskInfoView
                {
                    ServiceLevelId = item.ServiceLevelId,
                    ServiceOptionId = item.ServiceOptionId,
                    ServiceTaskId = item.Id,
                    ServiceLevelName = item.ServiceLevel.Name,
                    LevelDescription = item.ServiceLevel.Description,
                    DocumentNumber = item.DocumentNumber,
                    DocumentSection = item.DocumentSection,

                    PriceByCategory = item.ServiceOption == null || item.ServiceOption.PriceByCategory,
                    TaskDescription = item.ServiceOption == null ? null : item.ServiceOption.Description,
                    PriceByChannel = item.ServiceOption != null && item.ServiceOption.PriceByChannel,
                    PriceByAttribute = item.ServiceOption != null && item.ServiceOption.PriceByAttribute,
                    ChecklistPassFail = (bool?)item.ServiceLevel.ChecklistPassFail,
                    HideFromChecklist = item.ServiceOption != null && item.ServiceOption.HideFromChecklist,

                    ServiceOptionName = item.ServiceOption == null ? null : item.ServiceOption.Name,
                    ServiceTaskAvailability = item.Availability,
                    ServiceTaskTextValue = item.TextValue,
                    DisplayOrder = item.ServiceOption == null ? 0 : item.ServiceOption.DisplayOrder
                })
                .ToListAsync();
        }

        /// <summary>
        /// Lists Published, regular-mode tasks of one service group, skipping deleted tasks and
        /// tasks on deleted levels. The method is not async and hands back the ToListAsync task
        /// directly, so the query runs only when the caller awaits it.
        /// </summary>
        public Task<List<ServiceTaskView>> GetLevelServiceTaskViewsAsync(int serviceGroupId, int vendorCompanyId, int? clientCompanyId = null)
        {
            // The group must belong to the vendor company or to the client company. When
            // clientCompanyId is null, the second condition is false, so only the vendor's groups
            // match. Unlike the option lookup, no outsourcing flag is required for client groups.
            var query = Source
                .Where(item => item.ServiceLevel.ServiceGroupId == serviceGroupId)
                .Where(item => item.ServiceLevel.ServiceGroup.CompanyId == vendorCompanyId
                             || (clientCompanyId != null && item.ServiceLevel.ServiceGroup.CompanyId == clientCompanyId))
                .Where(item => item.ServiceLevel.SystemMode == Core.Lib.Enums.ServiceSystemMode.Regular)
                .Where(item => item.Availability == Core.Lib.Enums.ServiceTaskAvailability.Published)
                .Where(item => !item.IsDeleted)
                .Where(item => !item.ServiceLevel.IsDeleted);

            // These rows describe whole levels, so the option fields are fixed to null and 0 and
            // PriceByCategory is always true. Sorting by level name happens after projection and
            // is translated into the same query.
            return query
                .Select(item => new ServiceTaskView
                {
                    ServiceTaskId = item.Id,
                    ServiceGroupId = item.ServiceLevel.ServiceGroupId,
                    ServiceOptionId = null,
                    ServiceOptionName = null,
                    ServiceLevelId = item.ServiceLevelId,
                    ServiceLevelName = item.ServiceLevel.Name,
                    Availability = item.Availability,
                    OptionSystemMode = Core.Lib.Enums.ServiceSystemMode.Regular,
                    OptionDisplayOrder = 0,
                    TextValue = item.TextValue,
                    ServiceCode = item.ServiceCode,
                    PriceByCategory = true
                })
                .OrderBy(item => item.ServiceLevelName)
                .ToListAsync();
        }

        /// <summary>
        /// Lists the option tasks of one level that are ForApprovalComment or
        /// WorkOrderAndQuoteOnly. Each task must have an option that is not deleted.
        /// </summary>
        public async Task<List<ServiceTaskView>> GetOptionsServiceTaskViewsAsync(int serviceLevelId, int vendorCompanyId, int? clientCompanyId)
        {
            // A client company's groups count only when the group is outsourced. When
            // clientCompanyId is null, only the vendor's groups match.
            var query = Source
                .Where(item => item.ServiceLevelId == serviceLevelId)
                .Where(item => item.ServiceLevel.ServiceGroup.CompanyId == vendorCompanyId
                             || (clientCompanyId != null && item.ServiceLevel.ServiceGroup.CompanyId == clientCompanyId && item.ServiceLevel.ServiceGroup.IsOutsourced))
                .Where(item => item.ServiceLevel.SystemMode == Core.Lib.Enums.ServiceSystemMode.Regular)
                .Where(item => item.Availability == Core.Lib.Enums.ServiceTaskAvailability.ForApprovalComment
                            || item.Availability == Core.Lib.Enums.ServiceTaskAvailability.WorkOrderAndQuoteOnly)
                .Where(item => !item.IsDeleted)
                .Where(item => item.ServiceOption != null)
                .Where(item => !item.ServiceOption.IsDeleted);

            // The option navigation is read directly here because the filters above have already
            // excluded tasks without an option. Rows are ordered by the option's display order,
            // and rows with equal display orders come back in no set order.
            return await query
                .Select(item => new ServiceTaskView
                {
                    ServiceTaskId = item.Id,
                    ServiceGroupId = item.ServiceLevel.ServiceGroupId,
                    ServiceOptionId = item.ServiceOptionId,
                    ServiceOptionName = item.ServiceOption.Name,
                    ServiceLevelId = item.ServiceLevelId,
                    ServiceLevelName = item.ServiceLevel.Name,
                    Availability = item.Availability,
                    OptionSystemMode = Core.Lib.Enums.ServiceSystemMode.Regular,
                    OptionDisplayOrder = item.ServiceOption.DisplayOrder,
                    TextValue = item.TextValue,
                    ServiceCode = item.ServiceCode,
                    PriceByCategory = item.ServiceOption.PriceByCategory,
                    PriceByChannel = item.ServiceOption.PriceByChannel,
                    PriceByAttribute= item.ServiceOption.PriceByAttribute
                })
                .OrderBy(item => item.OptionDisplayOrder)
                .ToListAsync();
        }

        #endregion
    }
}
