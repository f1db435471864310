namespace Sydabex.Core.Lib.Measurements.DecimalPlaces
{
    /// <summary>
    /// The tool attribute that gives the decimal places of a measurement set's readings, per tool.
    /// </summary>
    public class MeasurementDecimalPlacesView
    {
        public int ToolId { get; set; }
        public int MeasurementSetId { get; set; }
        public string AttributeName { get; set; }
    }
}
