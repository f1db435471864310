/*
 * Adds to the shared int-keyed repository for ServiceLevel one lookup that takes a single service
 * level id and returns a ServiceLevelInfoView.
 */
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces
{
    public interface IServiceLevelRepository : IBaseOrderRepository<ServiceLevel>
    {
        Task<ServiceLevelInfoView> GetServiceLevelInfoViewAsync(int serviceLevelId);
    }
}
