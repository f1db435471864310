/*
 * Holds shared constants: the local database file, request header names, the default culture, sync
 * batch sizes, timer intervals and the default dates.
 */
using System;

namespace Sydabex.Core.Utils
{
    public class Constants
    {
        public const string DatabaseName = "sydabex_mobile.db3";
        public const string SydabexSupportEmail = "support@company.example";
        public const string SydabexDefaultCultureName = "en-US";
        public const string SydabexApiToken = "Api-Token";
        public const string SingleSignOnToken = "Bearer";
        public const string SingleSignOnHeaderDomain = "Domain";
        public const string SydabexApiAuthorization = "Authorization";

        /// <summary>
        /// Unlike MinimumDateTime, this field is static but not readonly, so any code can reassign
        /// it.
        /// </summary>
        public static DateTime DefaultLastSyncOnUtc = new DateTime(1900, 1, 1, 1, 1, 1, DateTimeKind.Utc);
        /// <summary>
        /// The default sync batch is 250 records, with 50 given as the minimum and also as the
        /// default for company records.
        /// </summary>
        public const int SyncDefaultTakeRecords = 250;
        public const int SyncMinimumTakeRecords = 50;
        public const int SyncDefaultTakeCompanyRecords = 50;

        public static readonly DateTime MinimumDateTime = new DateTime(1, 1, 1);

        /// <summary>
        /// These intervals are static fields rather than constants, so they can be changed at run
        /// time.
        /// </summary>
        public static int SessionCountTimerInterval = 300000;
        public static int SessionUpdateTimerInterval = 240000;
        public static int ExtraOverlapValue = 10000;

        public static class Numbers
        {
            public const int ONE = 1;
            public const int TWO = 2;
            public const int TEN = 10;
        }
    }
}
