// Stand-in for Syncfusion.ReportWriter. A report renderer is not rebuilt here: the RDLC template is
// read for its data sets and fields, and Save writes a PDF (through PdfSharpCore) that lists each
// data source's rows, one "field: value" line per field. Only PDF is written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PdfSharpCore;
using PdfSharpCore.Drawing;
using Syncfusion.Report;
using SharpDocument = PdfSharpCore.Pdf.PdfDocument;

namespace Syncfusion.ReportWriter
{
    public enum WriterFormat
    {
        PDF,
        Word,
        Excel
    }

    public enum ProcessingMode
    {
        Local
    }

    public class ReportWriter
    {
        private const double Margin = 40;
        private const string FontFamily = "DejaVu Sans";

        // Data set name -> (field name, data field) pairs, in template order.
        private Dictionary<string, List<(string Name, string DataField)>> _dataSets;

        public ReportDataSourceCollection DataSources { get; set; } = new ReportDataSourceCollection();

        /// <summary>
        /// This property is never read, so the stub always works from the in-memory DataSources.
        /// Syncfusion's ReportWriter uses the mode to choose between local data and a report
        /// server.
        /// </summary>
        public ProcessingMode ReportProcessingMode { get; set; }

        public void LoadReport(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            var root = XDocument.Load(stream).Root ?? throw new InvalidDataException("The report template is empty.");
            // Only data sets and their fields are read, not the layout Syncfusion renders; a
            // repeated data set name keeps the first one's fields, and a field without DataField
            // is looked up by its Name.
            _dataSets = root.Descendants().Where(item => item.Name.LocalName == "DataSet")
                .GroupBy(item => (string)item.Attribute("Name") ?? string.Empty)
                .ToDictionary(
                    group => group.Key,
                    group => group.First().Descendants().Where(item => item.Name.LocalName == "Field")
                        .Select(item => ((string)item.Attribute("Name"),
                            item.Elements().FirstOrDefault(child => child.Name.LocalName == "DataField")?.Value ?? (string)item.Attribute("Name")))
                        .ToList());
        }

        public void Save(Stream stream, WriterFormat format)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            if (_dataSets == null)
            {
                throw new InvalidOperationException("LoadReport must be called before Save.");
            }

            // Syncfusion's ReportWriter also exports Word and Excel; here any format other than
            // PDF throws.
            if (format != WriterFormat.PDF)
            {
                throw new NotSupportedException("This stand-in writes PDF only, not " + format + ".");
            }

            using (var document = new SharpDocument())
            {
                var writer = new PageWriter(document);
                writer.Line("Report", 14, XFontStyle.Bold);
                foreach (var dataSource in DataSources)
                {
                    WriteDataSource(writer, dataSource);
                }

                writer.Dispose();
                document.Save(stream, false);
            }
        }

        private void WriteDataSource(PageWriter writer, ReportDataSource dataSource)
        {
            var rows = dataSource.Value?.Cast<object>().ToList() ?? new List<object>();
            _dataSets.TryGetValue(dataSource.Name ?? string.Empty, out var fields);
            writer.Space(8);
            writer.Line(dataSource.Name + " (" + rows.Count + (rows.Count == 1 ? " row)" : " rows)"), 12, XFontStyle.Bold);

            for (var index = 0; index < rows.Count; index++)
            {
                writer.Space(4);
                writer.Line((index + 1).ToString(CultureInfo.InvariantCulture) + ".", 9, XFontStyle.Bold);
                foreach (var (name, value) in Values(rows[index], fields))
                {
                    writer.Line(name + ": " + value, 9, XFontStyle.Regular, 12);
                }
            }
        }

        /// <summary>
        /// In place of the template's report items, each row becomes name and value lines. A scalar
        /// or null row gives one Value line. An object is read through the template's fields,
        /// matched ignoring case and left blank when no property matches. When the data set is
        /// unknown or has no fields, all of the object's properties are listed.
        /// </summary>
        private static IEnumerable<(string Name, string Value)> Values(object row, List<(string Name, string DataField)> fields)
        {
            if (row == null || row is string || row.GetType().IsPrimitive || row is decimal || row is DateTime)
            {
                yield return ("Value", Format(row));
                yield break;
            }

            var properties = TypeDescriptor.GetProperties(row);
            if (fields == null || fields.Count == 0)
            {
                foreach (PropertyDescriptor property in properties)
                {
                    yield return (property.Name, Format(property.GetValue(row)));
                }

                yield break;
            }

            foreach (var field in fields)
            {
                var property = properties.Find(field.DataField, true);
                yield return (field.Name, property == null ? string.Empty : Format(property.GetValue(row)));
            }
        }

        private static string Format(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case byte[] bytes:
                    return "(" + bytes.Length + " bytes)";
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.CurrentCulture);
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// Writes lines top to bottom, wrapping long ones and starting a new A4 page when one is full.
        /// </summary>
        private sealed class PageWriter : IDisposable
        {
            private readonly SharpDocument _document;
            private XGraphics _graphics;
            private double _y;

            public PageWriter(SharpDocument document)
            {
                _document = document;
                NewPage();
            }

            public void Space(double height)
            {
                _y += height;
            }

            public void Line(string text, double size, XFontStyle style, double indent = 0)
            {
                var font = new XFont(FontFamily, size, style);
                var width = _graphics.PageSize.Width - 2 * Margin - indent;
                foreach (var line in Wrap(text ?? string.Empty, font, width))
                {
                    var height = font.GetHeight() * 1.2;
                    if (_y + height > _graphics.PageSize.Height - Margin)
                    {
                        NewPage();
                    }

                    _graphics.DrawString(line, font, XBrushes.Black, new XPoint(Margin + indent, _y + font.GetHeight()));
                    _y += height;
                }
            }

            public void Dispose()
            {
                _graphics?.Dispose();
                _graphics = null;
            }

            private IEnumerable<string> Wrap(string text, XFont font, double width)
            {
                foreach (var paragraph in text.Replace("\r", string.Empty).Split('\n'))
                {
                    var rest = paragraph;
                    while (rest.Length > 0 && _graphics.MeasureString(rest, font).Width > width)
                    {
                        var cut = rest.Length - 1;
                        while (cut > 1 && _graphics.MeasureString(rest.Substring(0, cut), font).Width > width)
                        {
                            cut--;
                        }

                        var space = rest.LastIndexOf(' ', cut - 1);
                        if (space > 0)
                        {
                            cut = space + 1;
                        }

                        yield return rest.Substring(0, cut).TrimEnd();
                        rest = rest.Substring(cut);
                    }

                    yield return rest;
                }
            }

            private void NewPage()
            {
                _graphics?.Dispose();
                var page = _document.AddPage();
                page.Size = PageSize.A4;
                _graphics = XGraphics.FromPdfPage(page);
                _y = Margin;
            }
        }
    }
}

namespace Syncfusion.Report
{
    public class ReportDataSource
    {
        public ReportDataSource(string name, IEnumerable value)
        {
            Name = name;
            Value = value;
        }

        internal string Name { get; }

        internal IEnumerable Value { get; }
    }

    public class ReportDataSourceCollection : System.Collections.ObjectModel.Collection<ReportDataSource>
    {
    }
}
