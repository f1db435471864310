namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// The measurement set's Metadata JSON, parsed. No member of it is read yet.
    /// </summary>
    public class MeasurementSetMetadataView
    {
    }
}
