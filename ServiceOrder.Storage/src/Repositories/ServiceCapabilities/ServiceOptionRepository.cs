using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces;

namespace ServiceOrder.Storage.Repositories.ServiceCapabilities
{
	/// <summary>
	/// Adds no members; all access goes through the base repository.
	/// </summary>
	public class ServiceOptionRepository : BaseOrderRepository<ServiceOption>, IServiceOptionRepository
	{
		public ServiceOptionRepository(OrderDbContext context) : base(context)
		{
		}
	}
}
