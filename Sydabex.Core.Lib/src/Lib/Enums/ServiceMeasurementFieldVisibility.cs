namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Visibility of a service measurement field.
    /// </summary>
    public enum ServiceMeasurementFieldVisibility
    {
        Public = 0,
        VisibleToVendorAndSponsor = 1,
        KeyValueOnly = 2,
        Above = 3,
        Optional = 4,
        Both = 5,
        All = 6
    }
}
