namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of measurement point.
    /// </summary>
    public enum MeasurementPointType
    {
        // An ordinary point (0, the seed's and a new point's value) is none of these: its tools row shows.
        NoMeasurement = 1,
        Adjustment = 2,
        MetConnect = 3
    }
}
