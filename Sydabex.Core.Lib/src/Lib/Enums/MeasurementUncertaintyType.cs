namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Which uncertainty budgets are available for a measurement.
    /// </summary>
    public enum MeasurementUncertaintyType
    {
        None = 0,
        TechniqueBudgetsOnly = 1,
        Any = 2
    }
}
