namespace Sydabex.Core.Lib.Measurements.ErrorCorrection.Models
{
    /// <summary>
    /// A reading corrected by the tool's error correction, with the rounding it is shown with.
    /// </summary>
    public class CorrectedReadingModel
    {
        public int? CorrectedDecimalPlaces { get; set; }
        public bool IsSignificantRounding { get; set; }
    }
}
