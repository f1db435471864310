/*
 * Fetches a company's service provider record through EF and reads the company's offline order
 * number with raw SQL on the unit of work.
 */
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Services;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Services.Interfaces;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Services
{
	public class ServiceProviderRepository : BaseOrderRepository<ServiceProvider>, IServiceProviderRepository
	{
		private readonly IOrderUnitOfWork _uow;

		public ServiceProviderRepository(OrderDbContext context, IOrderUnitOfWork uow) : base(context)
		{
			_uow = uow;
		}

		public async Task<ServiceProvider> GetServiceProviderByCompanyAsync(int companyId)
		{
			// Returns null when the company has no provider row.
			return await Source.Where(item => item.CompanyId == companyId).FirstOrDefaultAsync();
		}

		public async Task<int?> BookNextOrderNumberAsync(int companyId)
		{
			// Only reads OrderNumber and changes nothing. When no row exists,
			// QueryFirstOrDefaultAsync<int> gives 0, so the nullable result is 0 and not null.
			int id = await _uow.QueryFirstOrDefaultAsync<int>(@"
                select 
                oon.OrderNumber 
                from OfflineOrderNumber as oon
                where oon.CompanyId = @CompanyId", new { CompanyId = companyId });
			return id;
		}
	}
}
