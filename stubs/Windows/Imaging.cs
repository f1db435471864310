// Stand-in for the imaging types the UWP head's barcode writer uses: Windows.Graphics.Imaging.BitmapEncoder
// (PNG only, with the given DPI; the pixels are taken as opaque), Windows.UI.Xaml.Media.Imaging's
// WriteableBitmap (BGRA pixels in memory) with WriteableBitmapEx's Rotate (quarter turns; any
// other angle gives a copy), and ZXing.Net's UWP BarcodeWriter, which draws a code into a
// WriteableBitmap. The code's text is not drawn under a 1D code (no fonts here).
using System;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Metadata;
using SixLabors.ImageSharp.PixelFormats;
using Windows.Storage.Streams;
using Windows.UI.Xaml.Media.Imaging;
using ZXing.Common;
using ZXing.Rendering;

namespace Windows.Graphics.Imaging
{
    public enum BitmapPixelFormat
    {
        Bgra8 = 87,
    }

    public enum BitmapAlphaMode
    {
        Premultiplied = 0,
    }

    public sealed class BitmapEncoder
    {
        private readonly InMemoryRandomAccessStream _stream;
        private Image<Bgra32> _image;

        private BitmapEncoder(InMemoryRandomAccessStream stream)
        {
            _stream = stream;
        }

        public static Guid PngEncoderId { get; } = new Guid("6b7347b8-4d35-4b39-9bd5-6ca2a4b57b89");

        public static Task<BitmapEncoder> CreateAsync(Guid encoderId, IRandomAccessStream stream)
        {
            if (encoderId != PngEncoderId)
            {
                throw new NotSupportedException("Only the PNG encoder is available here.");
            }

            // The stream is cast to this file's in-memory stream, so any other IRandomAccessStream
            // fails with InvalidCastException, while the Windows encoder writes to any random
            // access stream.
            return Task.FromResult(new BitmapEncoder((InMemoryRandomAccessStream)stream));
        }

        public void SetPixelData(BitmapPixelFormat pixelFormat, BitmapAlphaMode alphaMode, uint width, uint height, double dpiX, double dpiY, byte[] pixels)
        {
            // The pixel format and alpha mode arguments are ignored: the bytes are always read as
            // BGRA, whereas the Windows encoder reads them in the format and alpha mode it is
            // given.
            _image = Image.LoadPixelData<Bgra32>(pixels, (int)width, (int)height);
            _image.Metadata.ResolutionUnits = PixelResolutionUnit.PixelsPerInch;
            _image.Metadata.HorizontalResolution = dpiX;
            _image.Metadata.VerticalResolution = dpiY;
        }

        public Task FlushAsync()
        {
            using (_image)
            {
                _image.SaveAsPng(_stream.Stream);
            }

            return Task.CompletedTask;
        }
    }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    public sealed class WriteableBitmap
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
            : this(pixelWidth, pixelHeight, new byte[pixelWidth * pixelHeight * 4])
        {
        }

        internal WriteableBitmap(int pixelWidth, int pixelHeight, byte[] pixels)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            PixelBuffer = new ByteBuffer(pixels);
        }

        public int PixelWidth { get; }

        public int PixelHeight { get; }

        public IBuffer PixelBuffer { get; }

        internal byte[] Pixels => ((ByteBuffer)PixelBuffer).Bytes;
    }

    public static class WriteableBitmapExtensions
    {
        public static WriteableBitmap Rotate(this WriteableBitmap bmp, int angle)
        {
            angle %= 360;
            int width = bmp.PixelWidth, height = bmp.PixelHeight;
            if (angle != 90 && angle != 180 && angle != 270)
            {
                return new WriteableBitmap(width, height, (byte[])bmp.Pixels.Clone());
            }

            var result = angle == 180 ? new WriteableBitmap(width, height) : new WriteableBitmap(height, width);
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    int targetX = angle == 90 ? height - 1 - y : angle == 180 ? width - 1 - x : y;
                    int targetY = angle == 90 ? x : angle == 180 ? height - 1 - y : width - 1 - x;
                    Array.Copy(bmp.Pixels, (y * width + x) * 4, result.Pixels, (targetY * result.PixelWidth + targetX) * 4, 4);
                }
            }

            return result;
        }
    }
}

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriter<WriteableBitmap>
    {
        public BarcodeWriter()
        {
            Renderer = new WriteableBitmapRenderer();
        }

        private sealed class WriteableBitmapRenderer : IBarcodeRenderer<WriteableBitmap>
        {
            public WriteableBitmap Render(BitMatrix matrix, BarcodeFormat format, string content)
            {
                return Render(matrix, format, content, new EncodingOptions());
            }

            public WriteableBitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
            {
                var data = new PixelDataRenderer().Render(matrix, format, content, options);
                return new WriteableBitmap(data.Width, data.Height, data.Pixels);
            }
        }
    }
}
