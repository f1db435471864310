// Stand-in for Syncfusion.SfChart.XForms: an in-memory chart (title, legend, axes, scatter series of
// data points). GetStreamAsync draws the axes, grid lines and points as a PNG with ImageSharp;
// titles and legend are not drawn (there is no text renderer here).
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace Syncfusion.SfChart.XForms
{
    public enum LegendPlacement
    {
        Bottom
    }

    public enum ChartScatterShapeType
    {
        Ellipse,
        Diamond,
        Hexagon
    }

    public class ChartLegend
    {
        public bool IsVisible { get; set; }

        public LegendPlacement DockPosition { get; set; }
    }

    public class ChartAxisTitle
    {
        public string Text { get; set; }

        public double FontSize { get; set; }

        public string FontFamily { get; set; }
    }

    public class ChartTitle
    {
        public string Text { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public double FontSize { get; set; }

        public string FontFamily { get; set; }

        public FontAttributes FontAttributes { get; set; }
    }

    public abstract class ChartAxis
    {
        public ChartAxisTitle Title { get; set; }

        public bool ShowMajorGridLines { get; set; } = true;
    }

    /// <summary>An axis whose distinct X values are placed at even steps, in ascending order.</summary>
    public class CategoryAxis : ChartAxis
    {
    }

    public class NumericalAxis : ChartAxis
    {
    }

    public class ChartDataPoint
    {
        public ChartDataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValue = yValue;
        }

        public double XValue { get; }

        public double YValue { get; }
    }

    public abstract class ChartSeries
    {
        public IEnumerable ItemsSource { get; set; }

        public bool EnableAnimation { get; set; }
    }

    public class ScatterSeries : ChartSeries
    {
        public Color StrokeColor { get; set; } = Color.Black;

        public ChartScatterShapeType ShapeType { get; set; }

        public double ScatterHeight { get; set; } = 10;
    }

    public class ChartSeriesCollection : ObservableCollection<ChartSeries>
    {
    }

    public class SfChart : View
    {
        private const int PlotMargin = 40;

        public ChartLegend Legend { get; set; }

        public ChartAxis PrimaryAxis { get; set; }

        public ChartAxis SecondaryAxis { get; set; }

        public ChartTitle Title { get; set; }

        public ChartSeriesCollection Series { get; set; } = new ChartSeriesCollection();

        /// <summary>
        /// The chart as a PNG of WidthRequest by HeightRequest pixels (600 by 400 when unset).
        /// </summary>
        public Task<Stream> GetStreamAsync()
        {
            // Syncfusion captures the chart as laid out on screen; this stub needs no layout and
            // uses the requested size, falling back to 600 by 400.
            var width = WidthRequest > 0 ? (int)WidthRequest : 600;
            var height = HeightRequest > 0 ? (int)HeightRequest : 400;
            var series = Series.OfType<ScatterSeries>()
                .Select(item => (Series: item, Points: item.ItemsSource?.OfType<ChartDataPoint>().ToArray() ?? Array.Empty<ChartDataPoint>()))
                .ToArray();
            var categories = PrimaryAxis is CategoryAxis;
            var gridX = PrimaryAxis?.ShowMajorGridLines ?? true;
            var gridY = SecondaryAxis?.ShowMajorGridLines ?? true;
            return Task.Run(() => Draw(width, height, series, categories, gridX, gridY));
        }

        private static Stream Draw(int width, int height, (ScatterSeries Series, ChartDataPoint[] Points)[] series, bool categories, bool gridX, bool gridY)
        {
            var all = series.SelectMany(item => item.Points).ToArray();
            var xs = all.Select(item => item.XValue).Distinct().OrderBy(item => item).ToList();
            double minX = categories ? -0.5 : xs.DefaultIfEmpty(0).Min(), maxX = categories ? xs.Count - 0.5 : xs.DefaultIfEmpty(1).Max();
            double minY = all.Select(item => item.YValue).DefaultIfEmpty(0).Min(), maxY = all.Select(item => item.YValue).DefaultIfEmpty(1).Max();
            // Each range is padded by 5% on each side, or by 5% of the value (at least 1) when all
            // values are equal, so all Y = 3 plots from 2 to 4; Syncfusion picks rounded intervals
            // instead.
            Widen(ref minX, ref maxX);
            Widen(ref minY, ref maxY);
            int left = PlotMargin, top = PlotMargin / 2, right = width - PlotMargin / 2, bottom = height - PlotMargin;
            Func<double, double> toX = x => left + (x - minX) / (maxX - minX) * (right - left);
            Func<double, double> toY = y => bottom - (y - minY) / (maxY - minY) * (bottom - top);

            using (var image = new Image<Rgba32>(width, height, new Rgba32(255, 255, 255, 255)))
            {
                var grid = new Rgba32(220, 220, 220, 255);
                // Grid lines cut the plot into four equal parts whatever the data, where
                // Syncfusion draws them at each label interval.
                for (var i = 1; i <= 4; i++)
                {
                    if (gridX)
                    {
                        Fill(image, left + (right - left) * i / 4, top, 1, bottom - top, grid);
                    }

                    if (gridY)
                    {
                        Fill(image, left, top + (bottom - top) * (i - 1) / 4, right - left, 1, grid);
                    }
                }

                // Only the two axis lines are drawn, without the labels or ticks Syncfusion adds.
                Fill(image, left, top, 1, bottom - top + 1, new Rgba32(0, 0, 0, 255));
                Fill(image, left, bottom, right - left + 1, 1, new Rgba32(0, 0, 0, 255));

                foreach (var (item, points) in series)
                {
                    // Markers are filled with StrokeColor and sized by ScatterHeight alone;
                    // Syncfusion fills them with the series Color, outlines them with StrokeColor
                    // and takes marker width from ScatterWidth.
                    var color = new Rgba32((float)item.StrokeColor.R, (float)item.StrokeColor.G, (float)item.StrokeColor.B, 1f);
                    var radius = Math.Max(1, item.ScatterHeight / 2);
                    foreach (var point in points)
                    {
                        var x = toX(categories ? xs.IndexOf(point.XValue) : point.XValue);
                        var y = toY(point.YValue);
                        Marker(image, x, y, radius, item.ShapeType, color);
                    }
                }

                var stream = new MemoryStream();
                image.SaveAsPng(stream);
                stream.Position = 0;
                return stream;
            }
        }

        private static void Widen(ref double min, ref double max)
        {
            var pad = max > min ? (max - min) * 0.05 : Math.Max(Math.Abs(min) * 0.05, 1);
            min -= pad;
            max += pad;
        }

        private static void Fill(Image<Rgba32> image, int x, int y, int w, int h, Rgba32 color)
        {
            for (var py = Math.Max(0, y); py < Math.Min(image.Height, y + h); py++)
            {
                for (var px = Math.Max(0, x); px < Math.Min(image.Width, x + w); px++)
                {
                    image[px, py] = color;
                }
            }
        }

        private static void Marker(Image<Rgba32> image, double cx, double cy, double r, ChartScatterShapeType shape, Rgba32 color)
        {
            for (var py = (int)(cy - r); py <= (int)(cy + r); py++)
            {
                for (var px = (int)(cx - r); px <= (int)(cx + r); px++)
                {
                    double dx = Math.Abs(px - cx), dy = Math.Abs(py - cy);
                    var inside = shape == ChartScatterShapeType.Diamond ? dx + dy <= r
                        : shape == ChartScatterShapeType.Hexagon ? dy <= r * 0.866 && dx + dy * 0.577 <= r
                        : dx * dx + dy * dy <= r * r;
                    if (inside && px >= 0 && py >= 0 && px < image.Width && py < image.Height)
                    {
                        image[px, py] = color;
                    }
                }
            }
        }
    }
}
