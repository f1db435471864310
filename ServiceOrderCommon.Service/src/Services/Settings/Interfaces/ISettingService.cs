/*
 * Contract for company-level boolean settings and a string setting looked up by key and store id.
 */
namespace ServiceOrderCommon.Service.Services.Settings.Interfaces;

public interface ISettingService
{
    Task<bool> IsServiceTaxableAsync(int companyId);

    Task<bool> ApplyCurrentEmployeeAsAssetOwnerAsync(int companyId);

    Task<string> GetSettingValueAsync(string key, int storeId);
}
