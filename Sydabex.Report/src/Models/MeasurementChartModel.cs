/*
 * Holds one point of a measurement performance chart, plotting accuracy percentage against
 * precision. CreateChartModel derives the point and its titles from a mean, standard deviation and
 * nominal.
 */
using Sydabex.Report.Core.Enums;
using Sydabex.Report.Interfaces;
using System;

namespace Sydabex.Report.Models
{
    public class MeasurementChartModel: IPerformanceModel
    {
        public int ServiceOrderItemId { get; set; }

        public PointType PointType { get; set; }
        /// <summary>
        /// CreateChartModel stores the accuracy percentage in X and the standard deviation in Y,
        /// and keeps the mean in MainPointValue.
        /// </summary>
        public double X { get; set; }
        public double Y { get; set; }
        public string Title { get; set; }
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// (Abbreviated) Unit of Measure to use in the report
        /// </summary>
        public string AbbreviatedUOM { get; set; }
        public string Nominal { get; set; }
        public int MeasurementSetId { get; set; }
        public int ParameterId { get; set; }
        public string TitleX  { get; set; }
        public string TitleY  { get; set; }
        public double MainPointValue { get; set; }

        public static MeasurementChartModel CreateChartModel(PointType pointType,
            int serviceOrderItemId,
            int measurementSetId,
            int parameterId,
            double mean,
            double sd,
            decimal nominal,
            string unitOfMeasure,
            string abbreviatedUOM)
        {
            // A zero nominal returns null rather than dividing by zero, so callers get no point
            // for it.
            if(nominal == 0) { return null; }

            // Relative deviation from nominal in percent, made non-negative by Math.Abs: nominal
            // 50 and mean 49 give |(50 - 49) / 50 * 100| = 2.
            var por = Math.Abs(((double)nominal - mean) / (double)nominal * 100);

            // The 0.## format keeps at most two decimals and uses the current culture, so nominal
            // 10 prints as 10 and 12.3456 as 12.35, in both Title and Nominal.
            return new MeasurementChartModel
            {
                ServiceOrderItemId = serviceOrderItemId,
                MainPointValue = mean,
                PointType = pointType,
                TitleX = "Accuracy %",
                X = por,
                Y = sd,
                TitleY = "Precision",
                Title = $"Performance at {nominal:0.##} {unitOfMeasure}",
                MeasurementSetId = measurementSetId,
                Nominal = $"{nominal:0.##}",
                ParameterId = parameterId,
                UnitOfMeasure = unitOfMeasure,
                AbbreviatedUOM = abbreviatedUOM,
            };
        }
       
    }

}
