namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of note written to an order.
    /// </summary>
    public enum ServiceOrderNoteType
    {
        Added = 0,
        DeletedMeasurementBatchCalibration = 1,
        DeletedMeasurementBatchVerification = 2
    }
}
