// Stand-in for Syncfusion.Pdf: documents and pages, handed on to PdfSharpCore. A new document's
// pages take PageSettings' size; drawing on a page is relative to its margins.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf.IO;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using SharpDocument = PdfSharpCore.Pdf.PdfDocument;

namespace Syncfusion.Pdf
{
    public abstract class PdfDocumentBase
    {
        public abstract void Save(Stream stream);

        internal byte[] ToArray()
        {
            using (var stream = new MemoryStream())
            {
                Save(stream);
                return stream.ToArray();
            }
        }
    }

    public class PdfDocument : PdfDocumentBase, IDisposable
    {
        private readonly SharpDocument _document = new SharpDocument();
        private readonly List<PdfPage> _pages = new List<PdfPage>();

        public PdfDocument()
        {
            Pages = new PdfPageCollection(this);
        }

        public PdfPageSettings PageSettings { get; } = new PdfPageSettings();

        public PdfPageCollection Pages { get; }

        /// <summary>
        /// Returns a new document holding the pages of <paramref name="dest"/> followed by those
        /// of <paramref name="src"/>; neither of the two is changed.
        /// </summary>
        public static PdfDocumentBase Merge(PdfDocumentBase dest, PdfLoadedDocument src)
        {
            if (dest == null)
            {
                throw new ArgumentNullException(nameof(dest));
            }

            if (src == null)
            {
                throw new ArgumentNullException(nameof(src));
            }

            // Syncfusion's Merge instead appends the pages of src to dest and returns dest itself;
            // here both are copied, through their saved bytes, into a fresh document.
            var merged = new PdfDocument();
            merged.ImportPages(dest.ToArray());
            merged.ImportPages(src.ToArray());
            return merged;
        }

        public override void Save(Stream stream)
        {
            foreach (var page in _pages)
            {
                page.Graphics.Flush();
            }

            _document.Save(stream, false);
        }

        public void Close(bool completely)
        {
            // The completely flag is ignored and every call disposes the document, whereas
            // Syncfusion uses it to choose whether the document's streams are released too.
            Dispose();
        }

        public void Dispose()
        {
            foreach (var page in _pages)
            {
                page.Graphics.Flush();
            }

            _document.Dispose();
        }

        internal PdfPage AddPage()
        {
            var page = _document.AddPage();
            page.Width = XUnit.FromPoint(PageSettings.Width);
            page.Height = XUnit.FromPoint(PageSettings.Height);
            var wrapper = new PdfPage(page, PageSettings.Margins);
            _pages.Add(wrapper);
            return wrapper;
        }

        private void ImportPages(byte[] bytes)
        {
            using (var source = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Import))
            {
                foreach (var page in source.Pages)
                {
                    _document.AddPage(page);
                }
            }
        }
    }

    public class PdfPageSettings
    {
        // A4 in points, as a new document starts.
        public float Width { get; set; } = 595;

        public float Height { get; set; } = 842;

        public PdfMargins Margins { get; set; } = new PdfMargins { All = 40 };
    }

    public class PdfPageCollection
    {
        private readonly PdfDocument _document;

        internal PdfPageCollection(PdfDocument document)
        {
            _document = document;
        }

        public PdfPage Add()
        {
            return _document.AddPage();
        }
    }

    public class PdfPage
    {
        internal PdfPage(PdfSharpCore.Pdf.PdfPage page, PdfMargins margins)
        {
            Graphics = new PdfGraphics(page, margins.Left, margins.Top, margins.Right, margins.Bottom);
        }

        public PdfGraphics Graphics { get; }
    }
}
