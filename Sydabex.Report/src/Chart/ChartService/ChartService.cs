/*
 * Builds a Syncfusion scatter chart from measurement points. It first creates a chart whose size,
 * legend, axis titles, grid lines and title come from the settings, then adds four scatter series
 * in a fixed order and routes each point to one of them by its point type. The series' positions
 * carry meaning: index 0 holds Other points, 1 holds Secondary points, 2 holds Primary points when
 * there is at most one Primary point, and 3 holds them when there are two or more. A series gets
 * its data collection only when its first point arrives, so a series with no points keeps a null
 * ItemsSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sydabex.Report.Chart.Base;
using Sydabex.Report.Chart.Models;
using Sydabex.Report.Core.Enums;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;

namespace Sydabex.Report.Chart.ChartService
{
    /// <summary>
    /// Sydabex chart service.
    /// </summary>
    public class ChartService : IChartService
    {
        /// <summary>
        /// Create a Sydabex performance chart.
        /// </summary>
        /// <param name="pointModels">List of point model.</param>
        /// <param name="settings">Performance chart settings.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public SfChart GetInstrumentPerformanceChart(ICollection<MeasurementChartModel> pointModels, PerformanceChartSetting settings)
        {
            // An empty collection passes this check and yields a chart whose four series have no
            // data.
            if (pointModels == null)
            {
                throw new ArgumentNullException(nameof(pointModels), "");
            }

            // Create Chart
            var chart = new SfChart
            {
                WidthRequest = settings.ChartWidth,
                HeightRequest = settings.ChartHeight,
                Legend = new ChartLegend
                {
                    IsVisible = settings.DisplayLegend,
                    DockPosition = LegendPlacement.Bottom
                },
                // Initializing Axes
                PrimaryAxis = new CategoryAxis
                {
                    Title = new ChartAxisTitle
                    {
                        Text = settings.TitleAxisX ?? string.Empty,
                        FontSize = 12,
                        FontFamily = "Vernand"
                    },
                    ShowMajorGridLines = settings.DisplayCellGrid
                },
                SecondaryAxis = new NumericalAxis()
                {
                    Title = new ChartAxisTitle
                    {
                        Text = settings.TitleAxisY ?? string.Empty,
                        FontSize = 12,
                        FontFamily = "Vernand"
                    },
                    ShowMajorGridLines = settings.DisplayCellGrid
                },
                Title = new ChartTitle
                {
                    Text = settings.ChartTitle,
                    TextAlignment = TextAlignment.End,
                    FontSize = 14,
                    FontFamily = "Vernand",
                    FontAttributes = FontAttributes.Bold
                },
                Series = new ChartSeriesCollection()
            };

            // Series 0 takes points of type Other, which includes SimilarPrevious because it
            // shares that value.
            var tolerancePointSeries = new ScatterSeries
            {
                StrokeColor = Color.Silver,
                ScatterHeight = 8,
                EnableAnimation = true
            };

            // Series 1 takes Secondary points, which includes SamePrevious, drawn as blue
            // diamonds.
            var opcPointSeries = new ScatterSeries
            {
                StrokeColor = Color.DodgerBlue,
                ShapeType = ChartScatterShapeType.Diamond,
                ScatterHeight = 14,
                EnableAnimation = true
            };

            // Series 2 takes Primary points only when the collection holds at most one Primary
            // point.
            var operatorSeries = new ScatterSeries
            {
                StrokeColor = Color.DarkBlue,
                ShapeType = ChartScatterShapeType.Diamond,
                ScatterHeight = 15,
                EnableAnimation = true
            };

            // Series 3 takes Primary points when two or more exist, drawn as hexagons to set them
            // apart from series 2.
            var toleranceSeries = new ScatterSeries
            {
                StrokeColor = Color.DarkBlue,
                ShapeType = ChartScatterShapeType.Hexagon,
                ScatterHeight = 15,
                EnableAnimation = true
            };

            // The order of these Add calls fixes the indexes the switch below relies on;
            // reordering them would send points to the wrong series.
            chart.Series.Add(tolerancePointSeries);
            chart.Series.Add(opcPointSeries);
            chart.Series.Add(operatorSeries);
            chart.Series.Add(toleranceSeries);

            //Check Pass Device
            bool isTwoDevices = pointModels.Count(item => item.PointType == PointType.Primary) > 1;

            // The two-device flag is computed once over the whole collection, so it decides the
            // series of every Primary point, including those met before the second one. For
            // example, Primary points at (1,2) and (3,4) both go to series 3, while a lone Primary
            // point goes to series 2.
            foreach (MeasurementChartModel pointModel in pointModels)
            {
                // Points of type None, or any value not listed as a case, are not added to any
                // series.
                switch (pointModel.PointType)
                {
                    case PointType.Other:
                        // The collection is created here on the first Other point, so the cast on
                        // the following add always finds an ObservableCollection.
                        if (chart.Series[0].ItemsSource == null)
                        {
                            // Coordinates are rounded to four decimals before plotting; for
                            // example, 1.23456 becomes 1.2346.
                            chart.Series[0].ItemsSource = new ObservableCollection<ChartDataPoint>();
                        }

                        ((ObservableCollection<ChartDataPoint>)chart.Series[0].ItemsSource).Add(new ChartDataPoint(Math.Round(pointModel.X, 4), Math.Round(pointModel.Y, 4)));

                        break;

                    case PointType.Secondary:
                        // Same lazy creation as for series 0, applied to Secondary points.
                        if (chart.Series[1].ItemsSource == null)
                        {
                            chart.Series[1].ItemsSource = new ObservableCollection<ChartDataPoint>();
                        }

                        ((ObservableCollection<ChartDataPoint>)chart.Series[1].ItemsSource).Add(new ChartDataPoint(Math.Round(pointModel.X, 4), Math.Round(pointModel.Y, 4)));

                        break;

                    case PointType.Primary:
                        // Chooses between series 3 and series 2 using the flag computed before the
                        // loop.
                        if (isTwoDevices)
                        {
                            if (chart.Series[3].ItemsSource == null)
                            {
                                chart.Series[3].ItemsSource = new ObservableCollection<ChartDataPoint>();
                            }

                            ((ObservableCollection<ChartDataPoint>)chart.Series[3].ItemsSource).Add(new ChartDataPoint(Math.Round(pointModel.X, 4), Math.Round(pointModel.Y, 4)));
                        }
                        else
                        {
                            if (chart.Series[2].ItemsSource == null)
                            {
                                chart.Series[2].ItemsSource = new ObservableCollection<ChartDataPoint>();
                            }

                            ((ObservableCollection<ChartDataPoint>)chart.Series[2].ItemsSource).Add(new ChartDataPoint(Math.Round(pointModel.X, 4), Math.Round(pointModel.Y, 4)));
                        }

                        break;
                }
            }

            // The chart is returned built but not rendered; producing an image from it is a
            // separate step.
            return chart;
        }
    }
}
