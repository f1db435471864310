namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of measurement point.
    /// </summary>
    public enum MeasurementPointType
    {
        NoMeasurement = 0,
        Adjustment = 1,
        MetConnect = 2
    }
}
