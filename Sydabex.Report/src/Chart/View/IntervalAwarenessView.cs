/*
 * One service result for an interval-awareness chart: service date and optional next service date,
 * as-found result, the measurement point, parameter and specification it belongs to with its unit,
 * minimum, nominal and maximum limits, mean with optional sd, a drawing color and a hidden flag.
 */
using Sydabex.Core.Lib.Enums;
using System;
using System.Drawing;

namespace Sydabex.Report.Chart.View
{
    public sealed class IntervalAwarenessView
    {
        public Color Color { get; set; }
        public DateTime ServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public AssetServiceResultStatus AsFoundResult { get; set; }
        public int MeasurementPointId { get; set; }
        public string SpecificationName { get; set; }
        public int ParameterId { get; set; }
        public string ParameterName { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal? ProcPrecision { get; set; }
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; }
        public decimal Nominal { get; set; }
        public decimal Mean { get; set; }
        public decimal? Sd { get; set; }
        public bool Hidden { get; set; }
    }
}
