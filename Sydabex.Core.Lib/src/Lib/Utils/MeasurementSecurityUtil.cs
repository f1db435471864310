/*
 * Splits a secured reading at its last '|' into value and checksum text, and checks that checksum
 * against a SHA-256 hex hash recomputed from the value and both tool ids.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Sydabex.Core.Lib.Utils
{
    /// <summary>
    /// A secured reading is "value|checksum", the checksum binding the value to the tools that
    /// produced it.
    /// </summary>
    public static class MeasurementSecurityUtil
    {
        private const char Separator = '|';

        public static string GetValue(string securedValue)
        {
            if (securedValue == null) return null;

            // The last separator is used, so a value that itself holds '|' stays whole: "a|b|C1"
            // gives "a|b". Text without a separator is all value.
            var index = securedValue.LastIndexOf(Separator);
            return index < 0 ? securedValue : securedValue.Substring(0, index);
        }

        /// <summary>
        /// Null when the secured value carries no checksum.
        /// </summary>
        public static string GetChecksum(string securedValue)
        {
            // Null input and text without '|' both give -1, so they have no checksum.
            var index = securedValue?.LastIndexOf(Separator) ?? -1;
            return index < 0 ? null : securedValue.Substring(index + 1);
        }

        public static bool VerifyChecksum(string value, string checksum, int? primaryToolId, int? secondaryToolId)
        {
            // A missing checksum never verifies; hex letters match in either case.
            return checksum != null && string.Equals(checksum, ComputeChecksum(value, primaryToolId, secondaryToolId), StringComparison.OrdinalIgnoreCase);
        }

        private static string ComputeChecksum(string value, int? primaryToolId, int? secondaryToolId)
        {
            using var sha256 = SHA256.Create();
            // A null tool id adds no text, so value 5 with primary tool 3 and no secondary tool
            // hashes "5|3|".
            var hash = sha256.ComputeHash(Encoding.UTF8.GetBytes($"{value}{Separator}{primaryToolId}{Separator}{secondaryToolId}"));
            // Removing the dashes leaves 64 hex characters.
            return BitConverter.ToString(hash).Replace("-", string.Empty);
        }
    }
}
