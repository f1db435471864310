/*
 * Adds company-scoped setting lookups by name, one nullable result for a single name or a list for
 * an array of names.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Configuration;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Shared.Views;

namespace MeasurementCommon.Storage.Repositories.Settings.Interfaces;

public interface ISettingRepository : IBaseMeasurementRepository<Setting>
{
    Task<CompanySettingView?> GetSettingAsync(string name, int companyId);
    Task<List<CompanySettingView>> GetSettingsAsync(string[] names, int companyId);
}
