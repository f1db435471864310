namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Type of a service measurement attribute.
    /// </summary>
    public enum MeasurementPointAttributeType
    {
    }
}
