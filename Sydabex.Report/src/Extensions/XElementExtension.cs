/*
 * Returns the text of the first element whose local name matches and that has an attribute whose
 * value equals the given string, or an empty string when there is none.
 */
using System.Linq;
using System.Xml.Linq;

namespace Sydabex.Report.Extensions
{
    internal static class XElementExtension
    {
        public static string GetValueByAttribute(this XDocument xElement, string tagName, string atributeName)
        {
            // Attribute values are compared, not attribute names, ordinally and case-sensitively.
            // LocalName ignores any namespace on the element name.
            var nodeElement = xElement.Descendants()
                .Where(item => item.Name.LocalName == tagName)
                .Where(item => item.HasAttributes)
                .Where(item => item.Attributes().Any(attr => attr.Value == atributeName))
                .Select(item => item).FirstOrDefault();

            if (nodeElement != null)
            {
                // Whitespace-only element text comes back as an empty string, the same as no
                // match.
                if (!string.IsNullOrWhiteSpace(nodeElement.Value))
                {
                    return nodeElement.Value;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
