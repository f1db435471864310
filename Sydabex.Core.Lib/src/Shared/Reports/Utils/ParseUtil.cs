using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Sydabex.Core.Shared.Reports.Models;

namespace Sydabex.Core.Shared.Reports.Utils
{
    /// <summary>
    /// Reads the barcode and QR settings a report template keeps in a variable, written as
    /// "Name=Value" pairs separated by ';' (for example "Url=https://host/orders/{Guid};DisplayCode=False"),
    /// and fills {Name} placeholders from a report row.
    /// </summary>
    public static class ParseUtil
    {
        private const char PairSeparator = ';';
        private const char ValueSeparator = '=';

        /// <summary>
        /// Same placeholder form as the report name templates: braces around letters, digits and
        /// underscores.
        /// </summary>
        private static readonly Regex PlaceholderRegex = new Regex("{[A-Za-z0-9_]+}");

        /// <summary>
        /// Splits the text into name/value pairs, in the order written. A pair is split at its first
        /// '=', so values may contain '=' (as URL queries do); pieces without '=' are skipped. Blank
        /// text gives an empty collection.
        /// </summary>
        public static ICollection<KeyValuePair<string, string>> ParseParameterString(string paramString)
        {
            var result = new List<KeyValuePair<string, string>>();
            if (string.IsNullOrWhiteSpace(paramString))
            {
                return result;
            }

            foreach (var pair in paramString.Split(new[] { PairSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                var index = pair.IndexOf(ValueSeparator);
                if (index < 0)
                {
                    continue;
                }

                result.Add(new KeyValuePair<string, string>(pair.Substring(0, index).Trim(), pair.Substring(index + 1).Trim()));
            }

            return result;
        }

        /// <summary>
        /// The value of the first pair with that name; null when there is none.
        /// </summary>
        public static string GetValue(ICollection<KeyValuePair<string, string>> keyValuePairs, string key)
        {
            return keyValuePairs
                .Where(item => item.Key == key)
                .Select(item => item.Value)
                .FirstOrDefault();
        }

        public static string GetValueByParameter(string paramString, string parameterName)
        {
            return GetValue(ParseParameterString(paramString), parameterName);
        }

        /// <summary>
        /// Replaces each {Name} with the value of the report's public property of that name, matched
        /// ignoring case and written with the invariant culture; a null value gives an empty string.
        /// A placeholder with no such property is kept as written.
        /// </summary>
        public static string ParseUrl(IBaseImage report, string url)
        {
            if (report == null || string.IsNullOrWhiteSpace(url))
            {
                return url;
            }

            var reportType = report.GetType();
            return PlaceholderRegex.Replace(url, match =>
            {
                var name = match.Value.Trim('{', '}');
                var property = reportType.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    return match.Value;
                }

                return Convert.ToString(property.GetValue(report), CultureInfo.InvariantCulture) ?? string.Empty;
            });
        }
    }
}
