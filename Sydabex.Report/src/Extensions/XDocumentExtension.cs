using System.IO;
using System.Xml.Linq;

namespace Sydabex.Report.Extensions
{
    internal static class XDocumentExtension
    {
        /// <summary>
        /// Create an XDocument from a byte array, in general it will be a template
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public static XDocument CreateXDocument(this byte[] template)
        {
            using MemoryStream stream = new(template);
            // No encoding handling is done here, and bytes that are not well-formed XML throw.
            var xmlDoc = XDocument.Load(stream);
            return xmlDoc;
        }
    }
}
