/*
 * Holds one point of a performance chart that plots accuracy against precision for a measurement
 * set at one nominal value. Points are built through the static factory, which returns null for a
 * zero nominal, so callers must drop null results before charting.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Report.Chart.Base;
using Sydabex.Report.Core.Enums;
using System;

namespace Sydabex.Report.Chart.Models
{
    public class MeasurementChartModel : IPerformanceModel
    {
        public int ServiceOrderItemId { get; set; }

        public PointType PointType { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public string Title { get; set; }

        public string UnitOfMeasure { get; set; }

        public string AbbreviatedUOM { get; set; }

        public string Nominal { get; set; }

        public int MeasurementSetId { get; set; }

        public int ParameterId { get; set; }

        public string TitleX { get; set; }

        public string TitleY { get; set; }

        public double MainPointValue { get; set; }

        public static MeasurementChartModel CreateChartModel(
                PointType pointType,
                int serviceOrderItemId,
                int measurementSetId,
                int parameterId,
                double mean,
                double sd,
                decimal nominal,
                string unitOfMeasure,
                string abbreviatedUOM)
        {
            // With a zero nominal the accuracy division below would give infinity or NaN, so no
            // point is made.
            if (nominal == decimal.Zero)
            {
                return null;
            }

            // Absolute percent deviation of the mean from nominal: nominal 10 and mean 9.8 give
            // |(10 − 9.8) / 10 × 100| = 2, and mean 10.2 gives 2 as well.
            var accuracy = Math.Abs((((double)nominal - mean) / (double)nominal) * 100L);

            // Y takes sd unchanged; the 0.## format in Title and Nominal keeps at most two
            // decimals, so nominal 12.500 shows as 12.5.
            return new MeasurementChartModel
            {
                ServiceOrderItemId = serviceOrderItemId,
                MainPointValue = mean,
                PointType = pointType,
                TitleX = "Accuracy %",
                X = accuracy,
                Y = sd,
                TitleY = "Precision",
                Title = $"Performance at {nominal:0.##} {unitOfMeasure}",
                MeasurementSetId = measurementSetId,
                Nominal = $"{nominal:0.##}",
                ParameterId = parameterId,
                UnitOfMeasure = unitOfMeasure,
                AbbreviatedUOM = abbreviatedUOM
            };
        }
    }
}
