/*
 * Turns UTF-8 template bytes into an XmlDocument and finds element text by attribute value. This
 * is a case-insensitive counterpart of the XDocument lookup, and it returns an empty string when
 * the document is null or the arguments are blank.
 */
using System;
using System.Text;
using System.Xml;

namespace Sydabex.Report.Extensions
{
    public static class XmlDocumentExtension
    {
        public static XmlDocument CreateXmlDocument(this byte[] template)
        {
            var xml = Encoding.UTF8.GetString(template);

            // An empty template throws ArgumentOutOfRangeException here, because Substring needs
            // at least one character.
            var firstChar = xml.Substring(0, 1);
            var preamImprbleString = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());

            // GetString keeps a UTF-8 byte order mark as a leading U+FEFF character, and that
            // one-character preamble string is removed so the text starts with the XML itself.
            if (firstChar.Contains(preamImprbleString))
            {
                xml = xml.Remove(0, preamImprbleString.Length);
            }

            var xmlDoc = new XmlDocument();
            // With no resolver, external references in the template are not resolved during
            // LoadXml.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            return xmlDoc;
        }

        public static string GetValueByAttribute(this XmlDocument xmlDoc, string tagName, string atributeName)
        {
            if (xmlDoc == null || string.IsNullOrWhiteSpace(tagName) || string.IsNullOrWhiteSpace(atributeName))
            {
                return string.Empty;
            }

            var parameteres = xmlDoc.GetElementsByTagName(tagName);

            foreach (var parameter in parameteres)
            {
                var node = parameter as XmlNode;

                if (node?.Attributes != null)
                {
                    foreach (var attr in node.Attributes)
                    {
                        var attirbuteNode = attr as XmlNode;

                        // The match is case-insensitive, and the element's InnerText is returned
                        // at the first matching attribute even if that text is blank.
                        if (attirbuteNode != null && attirbuteNode.InnerText.Equals(atributeName, StringComparison.OrdinalIgnoreCase))
                        {
                            return node.InnerText;
                        }
                    }
                }
            }

            return string.Empty;
        }
    }
}
