namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Outcome recorded for a measurement that was not taken.
    /// </summary>
    public enum MeasurementNotTakenResult
    {
        HasValue = 0,
        MeasurementsIncomplete = 1,
        NotTakenCantBeFixed = 2,
        Limited = 3,
        NotLimited = 4
    }
}
