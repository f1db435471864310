namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// Colour of the result glyph on a batch; the same colours as the batch result.
    /// </summary>
    public class MeasurementBatchResultToIconColorConverter : MeasurementBatchResultToColorConverter
    {
    }
}
