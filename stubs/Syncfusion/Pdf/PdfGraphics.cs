// Stand-in for Syncfusion.Pdf.Graphics: drawing images on a page through PdfSharpCore's XGraphics.
// An image stream that holds a PDF is drawn as a form (its first page), any other as a bitmap.
using System;
using System.IO;
using PdfSharpCore.Drawing;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public class PdfMargins
    {
        public float Left { get; set; }

        public float Top { get; set; }

        public float Right { get; set; }

        public float Bottom { get; set; }

        public float All
        {
            set => Left = Top = Right = Bottom = value;
        }
    }

    public class PdfGraphics
    {
        private readonly PdfSharpCore.Pdf.PdfPage _page;
        private readonly float _left;
        private readonly float _top;
        private XGraphics _graphics;

        internal PdfGraphics(PdfSharpCore.Pdf.PdfPage page, float left, float top, float right, float bottom)
        {
            _page = page;
            _left = left;
            _top = top;
            ClientSize = new SizeF((float)page.Width.Point - left - right, (float)page.Height.Point - top - bottom);
        }

        public SizeF ClientSize { get; }

        public void DrawImage(PdfImage image, RectangleF bounds)
        {
            if (image == null)
            {
                throw new ArgumentNullException(nameof(image));
            }

            // Drawing after a save appends to the page's content instead of replacing it.
            _graphics = _graphics ?? XGraphics.FromPdfPage(_page, XGraphicsPdfPageOptions.Append);
            _graphics.DrawImage(image.Image, _left + bounds.X, _top + bounds.Y, bounds.Width, bounds.Height);
        }

        /// <summary>
        /// Ends the drawing, which writes it into the page's content.
        /// </summary>
        internal void Flush()
        {
            _graphics?.Dispose();
            _graphics = null;
        }
    }

    public class PdfImage
    {
        private PdfImage(XImage image)
        {
            Image = image;
        }

        public int Width => Image.PixelWidth;

        public int Height => Image.PixelHeight;

        internal XImage Image { get; }

        public static PdfImage FromStream(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            var bytes = buffer.ToArray();
            var isPdf = bytes.Length > 4 && bytes[0] == '%' && bytes[1] == 'P' && bytes[2] == 'D' && bytes[3] == 'F';
            return new PdfImage(isPdf
                ? XPdfForm.FromStream(new MemoryStream(bytes))
                : XImage.FromStream(() => new MemoryStream(bytes)));
        }
    }
}
