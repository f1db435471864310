/*
 * Contract returning service level category views for one company, restricted to the given array
 * of service level ids.
 */
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;

namespace ServiceOrderCommon.Service.Services.ServiceCapabilities.Interfaces;

public interface IServiceTypeService
{
    Task<List<ServiceLevelCategoryView>> GetServiceLevelCategoryViewsAsync(int companyId, int[] serviceLevelIds);
}
