namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Side of the order a measurement standard group belongs to.
    /// </summary>
    public enum MeasurementStandardGroupType
    {
        AsFoundStandardGroup = 0,
        AsLeftStandardGroup = 1
    }
}
