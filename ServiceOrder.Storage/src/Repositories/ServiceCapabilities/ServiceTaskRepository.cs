/*
 * Reads service task data for order pricing in two ways. The first method is a LINQ query over the
 * repository's Source set: it filters tasks by company, service level and availability, then
 * projects each task into a view. The second method runs raw SQL through the unit of work instead
 * of the context. It joins pricing, option-price, tagged-price and tag tables into tag-level price
 * views. The two methods share no state, and neither depends on the other being called first.
 */
using Sydabex.Core.Lib.Enums;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Storage.Persistence.Uow;

using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;
using System.Collections.Generic;
using Sydabex.Core.Lib.Models.ServiceTaskPrices;
using Sydabex.Core.Lib.Extensions;
using Dapper;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace ServiceOrder.Storage.Repositories.ServiceCapabilities
{
	public class ServiceTaskRepository : BaseOrderRepository<ServiceTask>, IServiceTaskRepository
	{
		/// <summary>
		/// The unit of work is used only for the raw SQL price query. All LINQ work goes through
		/// the context handed to the base class.
		/// </summary>
		private readonly IOrderUnitOfWork _uow;

		public ServiceTaskRepository(OrderDbContext context, IOrderUnitOfWork uow) : base(context)
		{
			_uow = uow;
		}

		/// <summary>
		/// Tasks without a ServiceOption are kept, but tasks whose option is deleted are dropped.
		/// </summary>
		public async Task<List<ServiceTaskInfoView>> GetServiceTaskInfoViewsAsync(int[] serviceLevelIds, int companyId)
		{
			// The filters combine with AND, so a task must pass all of them. Contains on the id
			// array becomes an SQL IN, and an empty array returns no rows. Availability values
			// outside the four listed are excluded. In the projection, a task without an option
			// gets PriceByCategory true, false for the other flags, null names and DisplayOrder 0.
			// For example, a Calibration task with no option yields a view with ServiceOptionName
			// null and PriceByCategory true.
			return await Source
				.Where(item => !item.IsDeleted)
				.Where(item => item.ServiceLevel.ServiceGroup.CompanyId == companyId)
				.Where(item => serviceLevelIds.Contains(item.ServiceLevelId))
				.Where(item => item.ServiceOption == null || !item.ServiceOption.IsDeleted)
				.Where(item => item.Availability == ServiceTaskAvailability.Default
								|| item.Availability == ServiceTaskAvailability.MandatoryOnWorkOrder
								|| item.Availability == ServiceTaskAvailability.Calibration
								|| item.Availability == ServiceTaskAvailability.StateCertification)
				.Include(item => item.ServiceOption)
				.Select(item => new ServiceTaskInfoView
				{
					ServiceLevelId = item.ServiceLevelId,
					ServiceOptionId = item.ServiceOptionId,
					ServiceTaskId = item.Id,
					ServiceLevelName = item.ServiceLevel.Name,
					LevelDescription = item.ServiceLevel.Description,
					DocumentNumber = item.DocumentNumber,
					DocumentSection = item.DocumentSection,
					PriceByCategory = item.ServiceOption == null ? true : item.ServiceOption.PriceByCategory,
					TaskDescription = item.ServiceOption == null ? null : item.ServiceOption.Description,
					PriceByChannel = item.ServiceOption == null ? false : item.ServiceOption.PriceByChannel,
					PriceByAttribute = item.ServiceOption == null ? false : item.ServiceOption.PriceByAttribute,
					ChecklistPassFail = item.ServiceLevel.ChecklistPassFail,
					HideFromChecklist = item.ServiceOption == null ? false : item.ServiceOption.HideFromChecklist,
					ServiceOptionName = item.ServiceOption == null ? null : item.ServiceOption.Name,
					ServiceTaskAvailability = item.Availability,
					ServiceTaskTextValue = item.TextValue,
					DisplayOrder = item.ServiceOption == null ? 0 : item.ServiceOption.DisplayOrder
				})
				.ToListAsync();
		}

		/// <summary>
		/// Only add-type prices whose tag name is in the list are matched; a null name list becomes
		/// empty, so nothing matches.
		/// </summary>
		public async Task<List<ServiceTaskPriceServiceTagView>> GetServiceTaskPriceServiceTagViewsAsync(List<int?> servicePricingIds, string[] assetServiceTagNames)
		{
			// The pricing ids are written into the SQL text, while the tag names go in as a Dapper
			// list parameter that expands to one parameter per name.
			string sql = $@"
							select sop.ServiceLevelId as ServiceLevelId, sop.ServiceOptionId as ServiceOptionId, price.Id as TaggedAssetServiceTypeId, sop.ServiceTaskId ServiceTaskId,
							sp.Id as ServiceTaskPricingId, ta.Name as ServiceTag, price.Price as ServiceTaskPrice, price.IsHourly as IsHourly 
							from ServicePricing as sp 
							join ServiceOptionPrice as sop on sop.ServicePricingId = sp.Id
							join TaggedAssetServiceType as price on price.ServiceOptionPriceId = sop.Id and sop.PriceType = @PriceTypeUsingAdd
							join TaggedAsset as ta on ta.Id = price.TaggedAssetId
							where ta.Name IN @AssetServiceTagNames
							and sp.Id IN ({servicePricingIds.AsSqlArray()})";
			// PriceType.UsingAdd is bound to @PriceTypeUsingAdd, so the join keeps only add-type
			// option prices. It is tested in the join condition rather than in the where clause,
			// but with inner joins the rows kept are the same.
			return await _uow.QueryAsync<ServiceTaskPriceServiceTagView>(sql, new { PriceTypeUsingAdd = PriceType.UsingAdd, AssetServiceTagNames = assetServiceTagNames ?? new string[0] });
		}
	}
}
