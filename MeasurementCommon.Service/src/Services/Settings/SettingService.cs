/*
 * Reads the per-company switch for applying a previous specification. It returns true only when
 * the setting exists and its value parses as true.
 */
using System.Threading.Tasks;
using MeasurementCommon.Service.Services.Settings.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;

namespace MeasurementCommon.Service.Services.Settings;

/// <summary>
/// Service responsible to manage system settings
/// </summary>
public class SettingService : ISettingService
{
    public SettingService(IMeasurementUnitOfWork uow)
    {
        _uow = uow;
    }

    private readonly IMeasurementUnitOfWork _uow;

    /// <inheritdoc />
    public async Task<bool> IsApplyPreviousSpecificationEnabledAsync(int companyId)
    {
        var setting = await _uow.SettingRepository.GetSettingAsync("sydabex.measurement.applypreviousspecification", companyId);
        if (setting == null)
        {
            return false;
        }

        // bool.TryParse ignores case and surrounding whitespace. "True" or " true " gives true,
        // while "1", "yes" or an empty value fail and yield false.
        if (bool.TryParse(setting.Value, out var isApplyPreviousSpecificationEnabled))
        {
            return isApplyPreviousSpecificationEnabled;
        }

        return false;
    }
}
