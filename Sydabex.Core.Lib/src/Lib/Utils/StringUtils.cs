using System.Linq;

namespace Sydabex.Core.Lib.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// Joins the non-blank name parts with single spaces, e.g. ("Jo", null, "Doe") gives "Jo Doe".
        /// </summary>
        public static string ComposeFullName(params string[] nameParts)
        {
            return string.Join(" ", nameParts.Where(item => !string.IsNullOrWhiteSpace(item)).Select(item => item.Trim()));
        }
    }
}
