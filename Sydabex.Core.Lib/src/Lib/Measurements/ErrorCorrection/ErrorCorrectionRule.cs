namespace Sydabex.Core.Lib.Measurements.ErrorCorrection
{
    /// <summary>
    /// One error correction point of a tool range: the reading (input) and the corrected value (output) it maps to.
    /// </summary>
    public class ErrorCorrectionRule
    {
        public double Input { get; set; }
        public double Output { get; set; }
    }
}
