/*
 * Maps service levels of one company to the categories their service types cover, using raw SQL
 * run through the unit of work instead of the EF context. A type covers its own category and that
 * category's direct children.
 */
using Dapper;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Extensions;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.ServiceCapabilities
{
	public class ServiceTypeRepository : BaseOrderRepository<ServiceType>, IServiceTypeRepository
	{
		private readonly IOrderUnitOfWork _uow;

		public ServiceTypeRepository(OrderDbContext context, IOrderUnitOfWork uow) : base(context)
		{
			_uow = uow;
		}

		public async Task<List<ServiceLevelCategoryView>> GetServiceLevelCategoryViewsAsync(int companyId, int[] serviceLevelIds)
		{
			// Level ids are written into the IN list by AsSqlArray, while the company id is bound
			// as the @CompanyId parameter. Select distinct collapses duplicate pairs that arise
			// when a category is reached through several types. Only categories of CategoryType 0
			// and types that are not deleted count.
			string sql = $@"
                    select distinct
	                sl.Id as ServiceLevelId, 
                    cat.Id as CategoryId 
                from ServiceLevel AS sl 
                    join ServiceGroup AS sg ON sl.ServiceGroupId=sg.Id
                    join ServiceType AS st ON st.ServiceGroupId=sg.Id
                    join Category AS cat ON cat.Id=st.CategoryId or cat.ParentCategoryId=st.CategoryId
                where      
                    sl.Id IN ({serviceLevelIds.AsSqlArray()})
	                and sg.CompanyId = @CompanyId 
	                and cat.CategoryType=0
	                and st.IsDeleted=0";
			return await _uow.QueryAsync<ServiceLevelCategoryView>(sql, new { CompanyId = companyId });
		}
	}
}
