using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Interfaces;
using Xamarin.Essentials;

namespace Sydabex.Core.Helpers
{
    /// <summary>
    /// Application settings kept in the platform preferences under the property names, so they
    /// survive a restart. Setting a string to null removes it; reading it then gives the default.
    /// </summary>
    public static class Settings
    {
        #region Server

        /// <summary>
        /// Server address parts; each can be overridden by a preference of the same name.
        /// </summary>
        public static string DefaultSchema => Preferences.Get(nameof(DefaultSchema), "http");

        public static string DefaultHost => Preferences.Get(nameof(DefaultHost), "localhost");

        public static string DefaultPort => Preferences.Get(nameof(DefaultPort), "5080");

        /// <summary>
        /// The sync API host used for the authorization type, single sign-on domains and all calls
        /// under single sign-on (which adds no port of its own); the default host and port unless set apart.
        /// </summary>
        public static string SyncApiHost => Preferences.Get(nameof(SyncApiHost), DefaultHost + ":" + DefaultPort);

        /// <summary>
        /// Server API version this client is built for, sent as the versioncode header.
        /// </summary>
        public static string SydabexApiVersion => "2.9.5.21294";

        public static string AppVersion => DependencyResolver.Resolve<IAppVersion>().AppVersion;

        #endregion

        #region Login

        public static bool IsSingleSignOnAvailable
        {
            get => Preferences.Get(nameof(IsSingleSignOnAvailable), false);
            set => Preferences.Set(nameof(IsSingleSignOnAvailable), value);
        }

        public static string AccessToken
        {
            get => Preferences.Get(nameof(AccessToken), string.Empty);
            set => Preferences.Set(nameof(AccessToken), value);
        }

        public static string RefreshToken
        {
            get => Preferences.Get(nameof(RefreshToken), string.Empty);
            set => Preferences.Set(nameof(RefreshToken), value);
        }

        public static string IdentityToken
        {
            get => Preferences.Get(nameof(IdentityToken), string.Empty);
            set => Preferences.Set(nameof(IdentityToken), value);
        }

        public static string SelectedDomain
        {
            get => Preferences.Get(nameof(SelectedDomain), string.Empty);
            set => Preferences.Set(nameof(SelectedDomain), value);
        }

        public static string LoginSession
        {
            get => Preferences.Get(nameof(LoginSession), string.Empty);
            set => Preferences.Set(nameof(LoginSession), value);
        }

        public static string LastLogedInUsername
        {
            get => Preferences.Get(nameof(LastLogedInUsername), string.Empty);
            set => Preferences.Set(nameof(LastLogedInUsername), value);
        }

        public static string LastLogedInCompanyName
        {
            get => Preferences.Get(nameof(LastLogedInCompanyName), string.Empty);
            set => Preferences.Set(nameof(LastLogedInCompanyName), value);
        }

        public static string LastAvailableAppVersion
        {
            get => Preferences.Get(nameof(LastAvailableAppVersion), string.Empty);
            set => Preferences.Set(nameof(LastAvailableAppVersion), value);
        }

        public static bool IsIgnoreUpdatesUntilNewVersionComes
        {
            get => Preferences.Get(nameof(IsIgnoreUpdatesUntilNewVersionComes), false);
            set => Preferences.Set(nameof(IsIgnoreUpdatesUntilNewVersionComes), value);
        }

        public static bool IsOrderListOpenedFirst
        {
            get => Preferences.Get(nameof(IsOrderListOpenedFirst), false);
            set => Preferences.Set(nameof(IsOrderListOpenedFirst), value);
        }

        #endregion

        #region Synchronization

        /// <summary>
        /// Time of day of the scheduled synchronization; null when none is set.
        /// </summary>
        public static TimeSpan? SynchronizeOnTime
        {
            get => Preferences.ContainsKey(nameof(SynchronizeOnTime))
                ? TimeSpan.FromTicks(Preferences.Get(nameof(SynchronizeOnTime), 0L))
                : (TimeSpan?)null;
            set
            {
                if (value.HasValue)
                    Preferences.Set(nameof(SynchronizeOnTime), value.Value.Ticks);
                else
                    Preferences.Remove(nameof(SynchronizeOnTime));
            }
        }

        /// <summary>
        /// Weekdays of the scheduled synchronization, stored as their numbers separated by commas;
        /// an empty list when none is set.
        /// </summary>
        public static List<DayOfWeek> SynchronizeOnDays
        {
            get => Preferences.Get(nameof(SynchronizeOnDays), string.Empty)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(item => (DayOfWeek)int.Parse(item, CultureInfo.InvariantCulture))
                .ToList();
            set => Preferences.Set(nameof(SynchronizeOnDays), string.Join(",", value.Select(item => ((int)item).ToString(CultureInfo.InvariantCulture))));
        }

        public static bool IsSynchronizationProcessing
        {
            get => Preferences.Get(nameof(IsSynchronizationProcessing), false);
            set => Preferences.Set(nameof(IsSynchronizationProcessing), value);
        }

        public static bool IsFullSynchronizationAttempt
        {
            get => Preferences.Get(nameof(IsFullSynchronizationAttempt), false);
            set => Preferences.Set(nameof(IsFullSynchronizationAttempt), value);
        }

        public static bool IsPartialSynchronizationAttempt
        {
            get => Preferences.Get(nameof(IsPartialSynchronizationAttempt), false);
            set => Preferences.Set(nameof(IsPartialSynchronizationAttempt), value);
        }

        /// <summary>
        /// Server start time of the last completed synchronization; null before the first one.
        /// </summary>
        public static DateTime? LastSyncDate
        {
            get => Preferences.ContainsKey(nameof(LastSyncDate))
                ? Preferences.Get(nameof(LastSyncDate), DateTime.MinValue)
                : (DateTime?)null;
            set
            {
                if (value.HasValue)
                    Preferences.Set(nameof(LastSyncDate), value.Value);
                else
                    Preferences.Remove(nameof(LastSyncDate));
            }
        }

        /// <summary>
        /// The running server sync session, identified by its start time.
        /// </summary>
        public static DateTime SyncSessionId
        {
            get => Preferences.Get(nameof(SyncSessionId), DateTime.MinValue);
            set => Preferences.Set(nameof(SyncSessionId), value);
        }

        public static int SessionCount
        {
            get => Preferences.Get(nameof(SessionCount), 0);
            set => Preferences.Set(nameof(SessionCount), value);
        }

        public static int ThrottlingConstant
        {
            get => Preferences.Get(nameof(ThrottlingConstant), 0);
            set => Preferences.Set(nameof(ThrottlingConstant), value);
        }

        /// <summary>
        /// Milliseconds each download request waits before it is sent.
        /// </summary>
        public static int ThrottlingDelay
        {
            get => Preferences.Get(nameof(ThrottlingDelay), 0);
            set => Preferences.Set(nameof(ThrottlingDelay), value);
        }

        #endregion

        #region Orders and measurements

        public static int CurrentServiceOrderId
        {
            get => Preferences.Get(nameof(CurrentServiceOrderId), 0);
            set => Preferences.Set(nameof(CurrentServiceOrderId), value);
        }

        public static int CurrentServiceOrderItemId
        {
            get => Preferences.Get(nameof(CurrentServiceOrderItemId), 0);
            set => Preferences.Set(nameof(CurrentServiceOrderItemId), value);
        }

        public static bool HideCompletedOrderItems
        {
            get => Preferences.Get(nameof(HideCompletedOrderItems), false);
            set => Preferences.Set(nameof(HideCompletedOrderItems), value);
        }

        public static bool HideAssignedToOthersOrderItems
        {
            get => Preferences.Get(nameof(HideAssignedToOthersOrderItems), false);
            set => Preferences.Set(nameof(HideAssignedToOthersOrderItems), value);
        }

        public static bool CompactEntryForm
        {
            get => Preferences.Get(nameof(CompactEntryForm), false);
            set => Preferences.Set(nameof(CompactEntryForm), value);
        }

        public static bool IsDataOnlyForm
        {
            get => Preferences.Get(nameof(IsDataOnlyForm), false);
            set => Preferences.Set(nameof(IsDataOnlyForm), value);
        }

        /// <summary>
        /// The last environment condition factors entered, as JSON.
        /// </summary>
        public static string LastEnvironmentConditions
        {
            get => Preferences.Get(nameof(LastEnvironmentConditions), string.Empty);
            set => Preferences.Set(nameof(LastEnvironmentConditions), value);
        }

        /// <summary>
        /// Names of the last chosen RuleSelectionScope and ToolSelectionScope values; empty when
        /// none is kept.
        /// </summary>
        public static string RuleSelectionScope
        {
            get => Preferences.Get(nameof(RuleSelectionScope), string.Empty);
            set => Preferences.Set(nameof(RuleSelectionScope), value);
        }

        public static string ToolSelectionScope
        {
            get => Preferences.Get(nameof(ToolSelectionScope), string.Empty);
            set => Preferences.Set(nameof(ToolSelectionScope), value);
        }

        #endregion
    }
}
