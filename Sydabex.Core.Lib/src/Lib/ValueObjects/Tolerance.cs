namespace Sydabex.Core.Lib.ValueObjects
{
    /// <summary>
    /// Tolerance range of a point, range or specification. Stored inline (owned type) in the
    /// owner's row.
    /// </summary>
    public class Tolerance
    {
        public decimal? Minimum { get; set; }
        public decimal? Maximum { get; set; }
        public decimal? Precision { get; set; }
        public decimal ResolutionCount { get; set; }

        public static Tolerance Create(decimal? minimum, decimal? maximum, decimal? precision, decimal resolutionCount)
        {
            return new Tolerance
            {
                Minimum = minimum,
                Maximum = maximum,
                Precision = precision,
                ResolutionCount = resolutionCount
            };
        }

        public static Tolerance CreateWithoutMinMax(decimal? precision, decimal resolutionCount)
        {
            return Create(null, null, precision, resolutionCount);
        }

        /// <summary>
        /// No limits and no precision; the resolution multiplier is 1.
        /// </summary>
        public static Tolerance CreateDefault()
        {
            return Create(null, null, null, 1);
        }
    }
}
