namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of additional input recorded with a measurement batch.
    /// </summary>
    public enum MeasurementAdditionalInputType
    {
        Temperature = 0,
        Humidity = 1,
        Barometric = 2,
        OrderDueDate = 3,
        AssetAdditionalData = 4
    }
}
