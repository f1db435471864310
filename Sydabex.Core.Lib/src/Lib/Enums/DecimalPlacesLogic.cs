namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Where a measurement set takes its decimal places from.
    /// </summary>
    public enum DecimalPlacesLogic
    {
        NoDecimalPlaces = 0,
        SetupDecimal = 1,
        CustomizedDecimal = 2,
        SetForPopulationMeasurements = 3,
        Tool = 4,
        ToolAttribute = 5
    }
}
