/*
 * Adds to the shared int-keyed repository for Setting one lookup that takes a name and a company
 * id and returns a single Setting.
 */
using ServiceOrderCommon.Domain.Models.Common;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Settings.Interfaces
{
    public interface ISettingRepository : IBaseOrderRepository<Setting>
    {
        Task<Setting> GetSettingsAsync(string name, int companyId);
    }
}
