/*
 * Reads per-store Setting rows as CompanySettingView projections, matching StoreId against the
 * caller's company id and matching on setting name. Each query filters Source in the database and
 * copies only Name, Value and StoreId into the view.
 */
using MeasurementCommon.Domain.Models.Configuration;
using Measurement.Storage.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Views;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Settings.Interfaces;

namespace Measurement.Storage.Repositories.Settings
{
    public class SettingRepository : BaseMeasurementRepository<Setting>, ISettingRepository
    {
        public SettingRepository(MeasurementDbContext context) : base(context) { }

        /// <summary>
        /// Returns the first row matching both name and store, or null when none matches; no
        /// ordering is applied, so if several rows share the name the choice among them is not
        /// fixed here.
        /// </summary>
        public async Task<CompanySettingView> GetSettingAsync(string name, int companyId)
            => await Source.Where(item => item.StoreId == companyId).Where(item => item.Name == name)
            .Select(item => new CompanySettingView
            {
                Name = item.Name,
                Value = item.Value,
                StoreId = item.StoreId
            }).FirstOrDefaultAsync();
        /// <summary>
        /// names.Contains becomes an IN list in the query; an empty array yields an empty list, and
        /// repeating a name in the array does not repeat rows.
        /// </summary>
        public Task<List<CompanySettingView>> GetSettingsAsync(string[] names, int companyId)
            => Source.Where(item => item.StoreId == companyId).Where(item => names.Contains(item.Name))
            .Select(item => new CompanySettingView
            {
                Name = item.Name,
                Value = item.Value,
                StoreId = item.StoreId
            }).ToListAsync();

    }
}
