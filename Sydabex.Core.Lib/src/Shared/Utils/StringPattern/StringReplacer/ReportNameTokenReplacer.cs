using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Sydabex.Core.Shared.Utils.StringPattern.StringReplacer
{
    /// <summary>
    /// Fills a report name template such as "{CertificateName} {CustomOrderNumber}" from the
    /// properties of an item object.
    /// </summary>
    public sealed class ReportNameTokenReplacer
    {
        /// <summary>
        /// Braces around letters, digits and underscores, as in the report templates.
        /// </summary>
        private static readonly Regex TokenRegex = new Regex("{[A-Za-z0-9_]+}");

        private readonly JObject _itemObject;
        private readonly string _template;
        private readonly string _defaultName;

        public ReportNameTokenReplacer(JObject itemObject, string template, string defaultName)
        {
            _itemObject = itemObject;
            _template = template;
            _defaultName = defaultName;
        }

        /// <summary>
        /// Each token takes the value of the property of that name, matched ignoring case (a null
        /// value gives an empty string); a token with no such property is kept as written. When
        /// the result is blank the default name is returned.
        /// </summary>
        public string Replace()
        {
            var result = TokenRegex.Replace(_template ?? string.Empty, match =>
            {
                var key = match.Value.Trim('{', '}');
                var value = _itemObject?.GetValue(key, StringComparison.OrdinalIgnoreCase);
                if (value == null)
                {
                    return match.Value;
                }

                return value.Type == JTokenType.Null ? string.Empty : value.ToString();
            });

            return string.IsNullOrWhiteSpace(result) ? _defaultName : result;
        }
    }
}
