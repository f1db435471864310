/*
 * Reads per-company or per-store setting values through the unit of work's setting repository.
 * Each method turns a stored string into a typed answer with its own default when the setting is
 * missing or empty.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Extensions;
using ServiceOrderCommon.Service.Services.Settings.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;

namespace ServiceOrderCommon.Service.Services.Settings
{
    public class SettingService : ISettingService
    {
        private readonly IOrderUnitOfWork _uow;

        public SettingService(IOrderUnitOfWork uow)
        {
            _uow = uow;
        }


        public async Task<bool> IsServiceTaxableAsync(int companyId)
        {
            var setting = await _uow.SettingRepository.GetSettingsAsync("Sydabex.Company.Service.IsTaxable", companyId);
            // A missing setting counts as not taxable.
            return setting is not null && setting.Value.ToBoolean();
        }

        public async Task<bool> ApplyCurrentEmployeeAsAssetOwnerAsync(int companyId)
        {
            var setting =
                await _uow.SettingRepository.GetSettingsAsync("sydabex.serviceorder.applycurrentemployeeasassetowner",
                    companyId);

            // A missing or empty setting defaults to true.
            if (setting is null || string.IsNullOrEmpty(setting.Value))
                return true;

            // Only a value that Boolean.TryParse reads as false gives false, and that parse
            // ignores case, so "False" gives false. A value it cannot read, such as "no", still
            // gives true.
            return !Boolean.TryParse(setting.Value, out var value) || value;
        }

        public async Task<string> GetSettingValueAsync(string key, int storeId)
        {
            // The key is normalised before the lookup, so " Foo.Bar " is looked up as "foo.bar". A
            // null key throws ArgumentNullException instead.
            key = PrepareKey(key);
            var setting = await _uow.SettingRepository.GetSettingsAsync(key, storeId);

            return setting?.Value;
        }

        private static string PrepareKey(string key)
        {
            if (key == null)
                throw new ArgumentNullException("key");

            return key.Trim().ToLowerInvariant();
        }
    }
}
