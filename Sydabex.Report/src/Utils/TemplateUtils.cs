/*
 * Fills {Name}-style placeholders in a template string with values looked up in a JSON object.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Text.RegularExpressions;

namespace Sydabex.Report.Utils
{
	public class TemplateUtils
	{
		private const string SimpleVariablePattern = "{[A-Za-z0-9_]+}";

		public static string ReplaceTemplateVariables(string template, JObject jObject)
		{
			return ReplaceSimpleTemplateVariables(template, jObject);
		}

		/// <summary>
		/// Keys are matched case-insensitively, and unknown placeholders stay as written. Example:
		/// "Hi {name} {x}" with {"Name":"Ann"} gives "Hi Ann {x}".
		/// </summary>
		public static string ReplaceSimpleTemplateVariables(string template, JObject jObject, string regexVariablePattern = null)
		{
			if (string.IsNullOrWhiteSpace(template))
			{
				throw new ArgumentNullException(nameof(template));
			}
			if (jObject == null)
			{
				throw new ArgumentNullException(nameof(jObject));
			}
			return Regex.Replace(template, regexVariablePattern ?? SimpleVariablePattern, delegate(Match match)
			{
				// With a custom pattern, only the outer braces are trimmed, so the pattern must
				// capture the key inside braces.
				string key = match.Value.Trim('{', '}');
				var value = jObject.GetValue(key, StringComparison.OrdinalIgnoreCase);
				return value?.ToString() ?? match.Value;
			});
		}
	}
}
