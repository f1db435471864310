// Stand-in for SignaturePad.Forms: the signature pad, a grid with a background image, a signing
// line, a caption, a prompt, a clear label and the stroke canvas. GetImageStreamAsync draws the
// strokes in black on a transparent PNG.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Image = Xamarin.Forms.Image;
using Point = Xamarin.Forms.Point;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat
    {
        /// <summary>
        /// Only PNG exists in this stub, while the library's enum also offers Jpeg.
        /// </summary>
        Png
    }

    public class SignaturePadView : Grid
    {
        /// <summary>
        /// Stroke width and ink colour are fixed here: 2, and black in Draw. The library's pad has
        /// settable StrokeWidth and StrokeColor properties instead.
        /// </summary>
        private const double StrokeWidth = 2;
        private const double ImagePadding = 5;

        public static readonly BindableProperty BackgroundImageProperty =
            BindableProperty.Create(nameof(BackgroundImage), typeof(ImageSource), typeof(SignaturePadView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((SignaturePadView)bindable).BackgroundImageView.Source = (ImageSource)newValue);

        private readonly Label _captionLabel;

        public SignaturePadView()
        {
            BackgroundImageView = new Image { Aspect = Aspect.AspectFit };
            SignatureLine = new BoxView { HeightRequest = 1, Color = Color.Gray, VerticalOptions = LayoutOptions.End, Margin = new Thickness(10, 0, 10, 30) };
            _captionLabel = new Label { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.End, Margin = new Thickness(0, 0, 0, 5) };
            SignaturePrompt = new Label { Text = "X", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End, Margin = new Thickness(10, 0, 0, 30) };
            ClearLabel = new Label { Text = "Clear", HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, Margin = new Thickness(0, 5, 10, 0) };
            ClearLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Clear) });
            SignaturePadCanvas = new SignaturePadCanvasView();

            Children.Add(BackgroundImageView);
            Children.Add(SignatureLine);
            Children.Add(_captionLabel);
            Children.Add(SignaturePrompt);
            Children.Add(SignaturePadCanvas);
            Children.Add(ClearLabel);
        }

        public Image BackgroundImageView { get; }

        public BoxView SignatureLine { get; }

        public Label SignaturePrompt { get; }

        public Label ClearLabel { get; }

        public SignaturePadCanvasView SignaturePadCanvas { get; }

        public string CaptionText
        {
            get => _captionLabel.Text;
            set => _captionLabel.Text = value;
        }

        public ImageSource BackgroundImage
        {
            get => (ImageSource)GetValue(BackgroundImageProperty);
            set => SetValue(BackgroundImageProperty, value);
        }

        public Aspect BackgroundImageAspect
        {
            get => BackgroundImageView.Aspect;
            set => BackgroundImageView.Aspect = value;
        }

        public void Clear()
        {
            SignaturePadCanvas.Clear();
        }

        /// <summary>
        /// The PNG of the strokes, or null when nothing has been drawn. Uncropped, the image has
        /// the canvas' size (or reaches to the strokes when the canvas has not been laid out);
        /// cropped, it has the strokes' bounds and a small margin.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, bool shouldCrop = true)
        {
            // The format argument is ignored, so the result is always a PNG, whereas the library
            // also encodes JPEG when asked for it.
            var strokes = SignaturePadCanvas.Strokes.ToArray();
            if (strokes.Length == 0)
            {
                return Task.FromResult<Stream>(null);
            }

            var points = strokes.SelectMany(item => item).ToArray();
            double left = 0, top = 0;
            double right = Math.Max(SignaturePadCanvas.Width, points.Max(item => item.X) + ImagePadding);
            double bottom = Math.Max(SignaturePadCanvas.Height, points.Max(item => item.Y) + ImagePadding);
            if (shouldCrop)
            {
                left = points.Min(item => item.X) - ImagePadding;
                top = points.Min(item => item.Y) - ImagePadding;
                right = points.Max(item => item.X) + ImagePadding;
                bottom = points.Max(item => item.Y) + ImagePadding;
            }

            return Task.Run(() => Draw(strokes, left, top, right, bottom));
        }

        private static Stream Draw(Point[][] strokes, double left, double top, double right, double bottom)
        {
            var width = Math.Max(1, (int)Math.Ceiling(right - left));
            var height = Math.Max(1, (int)Math.Ceiling(bottom - top));
            using (var image = new SixLabors.ImageSharp.Image<Rgba32>(width, height))
            {
                var ink = new Rgba32(0, 0, 0, 255);
                foreach (var stroke in strokes)
                {
                    for (var i = 0; i < stroke.Length; i++)
                    {
                        var from = stroke[Math.Max(0, i - 1)];
                        var to = stroke[i];
                        var length = Math.Max(from.Distance(to), 0.5);
                        for (double step = 0; step <= length; step += 0.5)
                        {
                            var x = from.X + (to.X - from.X) * step / length - left;
                            var y = from.Y + (to.Y - from.Y) * step / length - top;
                            Stamp(image, x, y, ink);
                        }
                    }
                }

                var stream = new MemoryStream();
                image.SaveAsPng(stream);
                stream.Position = 0;
                return stream;
            }
        }

        private static void Stamp(SixLabors.ImageSharp.Image<Rgba32> image, double x, double y, Rgba32 ink)
        {
            const double radius = StrokeWidth / 2;
            for (var py = (int)Math.Floor(y - radius); py <= (int)Math.Ceiling(y + radius); py++)
            {
                for (var px = (int)Math.Floor(x - radius); px <= (int)Math.Ceiling(x + radius); px++)
                {
                    if (px >= 0 && py >= 0 && px < image.Width && py < image.Height &&
                        (px + 0.5 - x) * (px + 0.5 - x) + (py + 0.5 - y) * (py + 0.5 - y) <= radius * radius)
                    {
                        image[px, py] = ink;
                    }
                }
            }
        }
    }
}
