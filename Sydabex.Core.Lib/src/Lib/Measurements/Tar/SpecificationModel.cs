namespace Sydabex.Core.Lib.Measurements.Tar
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Tolerance and range of a specification of a product's standard, as used to work out the test accuracy ratio.
    /// </summary>
    public class SpecificationModel
    {
        public int ProductId { get; set; }
        public ToleranceType ToleranceType { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }
        public decimal? RangeMax { get; set; }
        public decimal? RangeMin { get; set; }
        public decimal? Minimum { get; set; }
        public decimal? Maximum { get; set; }
        public decimal? Resolution { get; set; }
        public decimal ResolutionCount { get; set; }
    }
}
