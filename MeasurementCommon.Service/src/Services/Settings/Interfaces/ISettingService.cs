/*
 * Declares an asynchronous per-company check, returning a bool, for whether applying a previous
 * specification is enabled.
 */
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Settings.Interfaces
{
    public interface ISettingService
    {
        Task<bool> IsApplyPreviousSpecificationEnabledAsync(int companyId);
    }
}
