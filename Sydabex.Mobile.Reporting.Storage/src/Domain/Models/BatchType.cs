namespace Sydabex.Mobile.Reporting.Domain.Models
{
    /// <summary>
    /// Side of a measurement batch as the reports read it; the values are those stored in
    /// MeasurementBatch.BatchType (1 as found, 2 as left).
    /// </summary>
    public enum BatchType
    {
        BeforeCalibration = 1,
        AfterCalibration = 2
    }
}
