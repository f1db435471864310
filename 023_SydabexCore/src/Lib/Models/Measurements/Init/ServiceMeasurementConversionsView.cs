namespace Sydabex.Core.Lib.Models.Measurements.Init
{
    /// <summary>
    /// The unit conversions of an order item's service measurements for one batch type; no code
    /// reads its members yet.
    /// </summary>
    public class ServiceMeasurementConversionsView
    {
    }
}
