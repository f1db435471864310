/*
 * Projects one service level, with fields from its owning service group, into a
 * ServiceLevelInfoView. It starts from GetEntityAsSource in the base class and runs as a single
 * query.
 */
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;

namespace ServiceOrder.Storage.Repositories.ServiceCapabilities
{
    public class ServiceLevelRepository : BaseOrderRepository<ServiceLevel>, IServiceLevelRepository
	{
        public ServiceLevelRepository(OrderDbContext context) : base(context)
		{

		}

        public Task<ServiceLevelInfoView> GetServiceLevelInfoViewAsync(int serviceLevelId)
        {
            // FirstAsync throws InvalidOperationException when the source yields no row.
            // VendorCompanyId comes from the owning group's CompanyId rather than from the level
            // itself, and the group's fields are read through joins, not by loading the group
            // entity.
            return GetEntityAsSource(serviceLevelId)
                .Select(item => new ServiceLevelInfoView
                {
                    ServiceLevelId = item.Id,
                    VendorCompanyId = item.ServiceGroup.CompanyId,
                    ServiceGroupId = item.ServiceGroupId,
                    AllowVendorSelectSpecifications = item.ServiceGroup.AllowVendorSelectSpecifications,
                    ServiceLevelName = item.Name,
                    ServiceLevelCode = item.ServiceLevelCode,
                    ServiceGroupName = item.ServiceGroup.ServiceGroupName,
                    DocumentNumber = item.DocumentNumber,
                    DocumentSection = item.DocumentSection
                })
                .FirstAsync();
        }
    }

}
