// Stand-in for Syncfusion.SfPdfViewer.XForms: the viewer keeps the loaded PDF. There is no PDF
// rasteriser here, so ExportAsImage hands the page on as a one-page PDF scaled by the factor
// (PdfSharpCore), which the PDF stand-in's PdfImage draws as a form.
using System;
using System.IO;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using Xamarin.Forms;

namespace Syncfusion.SfPdfViewer.XForms
{
    public class SfPdfViewer : View
    {
        private byte[] _document;

        public void LoadDocument(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            if (stream.CanSeek)
            {
                stream.Position = 0;
            }

            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            _document = buffer.ToArray();
        }

        public Stream ExportAsImage(int pageIndex, float scaleFactor)
        {
            if (_document == null)
            {
                throw new InvalidOperationException("LoadDocument must be called before ExportAsImage.");
            }

            var form = XPdfForm.FromStream(new MemoryStream(_document));
            if (pageIndex < 0 || pageIndex >= form.PageCount)
            {
                throw new ArgumentOutOfRangeException(nameof(pageIndex));
            }

            form.PageIndex = pageIndex;
            using (var document = new PdfDocument())
            {
                var page = document.AddPage();
                page.Width = XUnit.FromPoint(form.PointWidth * scaleFactor);
                page.Height = XUnit.FromPoint(form.PointHeight * scaleFactor);
                using (var graphics = XGraphics.FromPdfPage(page))
                {
                    graphics.DrawImage(form, 0, 0, page.Width.Point, page.Height.Point);
                }

                var stream = new MemoryStream();
                document.Save(stream, false);
                stream.Position = 0;
                return stream;
            }
        }
    }
}
