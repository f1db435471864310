/*
 * String helpers: a culture-aware Contains that ignores case by default, camel-case splitting into
 * title-cased words, and a fallback value for blank strings.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Sydabex.Mobile.Extensions 
{
    public static class StringExtension
    {
        public static bool Contains(this string text, string value, StringComparison stringComparison = StringComparison.CurrentCultureIgnoreCase)
        {
            return text.IndexOf(value, stringComparison) >= 0;
        }

        public static string SplitCamelCase(this string input)
        {
            var index = 0;
            // After index++, input[index - 2] is the previous char and input[index] the next one.
            // A space goes before the first char, and before a capital that follows a non-capital
            // or precedes a non-capital, so XMLParser becomes "XML Parser".
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(string.Join(string.Empty, input
                .Select(c => new { Start = index++ == 0 || (char.IsUpper(c) && (!char.IsUpper(input[index - 2]) || (index < input.Length && !char.IsUpper(input[index])))), Character = c.ToString() })
                .Select(x => x.Start ? " " + x.Character : x.Character).ToArray())).Trim();
        }

        public static string UseIfNull(this string s, string value)
        {
            return string.IsNullOrEmpty(s) || string.IsNullOrWhiteSpace(s)
                ? value
                : s;
        }
    }
}
