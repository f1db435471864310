/*
 * Joins strings with a pipe, so {"a","b"} gives "a|b"; a null or empty collection gives an empty
 * string.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Mobile.Extensions.Automation 
{
	public static class AutomationStringExtension
	{
		public static string ToCompositeString(this ICollection<string> values)
		{
			if (values == null || !values.Any())
			{
				return string.Empty;
			}

			return string.Join("|", values);
		}
	}
}
