/*
 * Date helpers: random second offsets drawn from one shared Random, a lower-bound check for values
 * the server database can store, and UTC to Pacific time conversion.
 */
using System;

namespace Sydabex.Core.Lib.Extensions
{
    public static class DateTimeExtension
    {
        private static readonly Random Random = new Random();

        /// <summary>
        /// The earliest date the server database stores.
        /// </summary>
        private static readonly DateTime MinValidDateTime = new DateTime(1753, 1, 1);

        /// <summary>
        /// Adds a random number of seconds from minSeconds up to (not including) maxSeconds.
        /// </summary>
        public static DateTime AddRandomSeconds(this DateTime value, int minSeconds, int maxSeconds)
        {
            // Random is not thread-safe, so the shared instance is locked. Next excludes
            // maxSeconds and throws if minSeconds is greater than maxSeconds.
            lock (Random)
            {
                return value.AddSeconds(Random.Next(minSeconds, maxSeconds));
            }
        }

        public static bool IsValidDateTime(this DateTime value)
        {
            // Every DateTime passes the upper bound, so only values before MinValidDateTime fail.
            return value >= MinValidDateTime && value <= DateTime.MaxValue;
        }

        public static DateTime ConvertUtcToPacificStandardTime(this DateTime utcValue)
        {
            var pacificZone = TimeZoneInfo.FindSystemTimeZoneById("Pacific Standard Time");
            // SpecifyKind marks the input as UTC because ConvertTimeFromUtc throws on a Local
            // kind. The zone id is a Windows id, and the lookup throws where the zone is not
            // found.
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utcValue, DateTimeKind.Utc), pacificZone);
        }

        public static DateTime? ConvertUtcToPacificStandardTime(this DateTime? utcValue)
        {
            return utcValue?.ConvertUtcToPacificStandardTime();
        }
    }
}
