/*
 * Reads the last sync time for the current company and employee, turns the time elapsed since then
 * into the largest fitting phrase of days, hours and minutes, and wraps it in the reminder text
 * bound through LastSyncDateString. InitAsync must be awaited before that text has a value.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Repositories.Interfaces.Commons;
using Sydabex.Localization.Properties;
using System;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.Common
{
    public sealed class RemindToSyncModel : BaseModel
    {
        public async Task InitAsync()
        {
            DateTime? lastSync = await DependencyResolver.Resolve<ISyncSettingsRepository>()
                .GetLastSyncOnUtcAsync(App.CurrentCompanyId, App.CurrentEmployeeId);

            // With no stored sync the lifted subtraction yields null and falls back to zero. A
            // zero gap, a gap under one minute, or a sync time in the future (all components zero
            // or negative) all end in the Common_Never branch.
            var timeSpan = (DateTime.UtcNow - lastSync) ?? TimeSpan.Zero;

            string dateString;
            // The tests read TimeSpan components, not totals. For example, 26 hours 5 minutes has
            // Days 1, Hours 2 and Minutes 5, and all three are formatted.
            if (timeSpan.Days >= 1)
            {
                dateString = string.Format(Resources.Common_DayHourMinutes, timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
            }
            else if (timeSpan.Hours >= 1)
            {
                dateString = string.Format(Resources.Common_HourMinutes, timeSpan.Hours, timeSpan.Minutes);
            }
            else if (timeSpan.Minutes >= 1)
            {
                dateString = string.Format(Resources.Common_Minutes, timeSpan.Minutes);
            }
            else
            {
                dateString = Resources.Common_Never;
            }

            LastSyncDateString = string.Format(Resources.Sydabex_RemindToSync, dateString);
        }

        private string _lastSyncDateString;
        public string LastSyncDateString
        {
            get => _lastSyncDateString;
            set
            {
                _lastSyncDateString = value;
                OnPropertyChanged(nameof(LastSyncDateString));
            }
        }
    }
}
