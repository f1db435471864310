/*
 * Holds one chart entry for a report: ids tying it to a service order item and measurement set, an
 * optional image as bytes, and its label text.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public class MeasurementChartReport
    {
        public int ServiceOrderItemId { get; set; }
        public int MeasurementSetId { get; set; }
        public int ChartType { get; set; }
        public byte[]? ChartImage { get; set; }
        public string Nominal { get; set; }
        public string UnitOfMeasure { get; set; }
        public string? AbbreviatedUOM { get; set; }
        public string Title { get; set; }
    }
}
