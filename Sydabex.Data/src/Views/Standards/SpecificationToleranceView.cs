/*
 * A tolerance row for a specification, with an accuracy class, optional bounds and precision, a
 * resolution count and an evaluation order, plus factories for a default entry.
 */
using System.Collections.Generic;

namespace Sydabex.Data.Views.Standards
{
    public class SpecificationToleranceView
    {
        public string AccuracyClass { get; set; }

        public int SpecificationToleranceId { get; set; }
        public decimal? Minimum { get; set; }
        public decimal? Maximum { get; set; }
        public decimal? Precision { get; set; }
        public decimal ResolutionCount { get; set; }
        public int EvaluationOrder { get; set; }

        /// <summary>
        /// Returns a new list holding a single default entry.
        /// </summary>
        public static List<SpecificationToleranceView> CreateDefaultList() =>
            new List<SpecificationToleranceView>() { CreateDefault() };

        /// <summary>
        /// Default entry: empty accuracy class, null minimum, maximum and precision (the default of
        /// decimal? is null), zero resolution count and evaluation order 1; the id stays 0.
        /// </summary>
        public static SpecificationToleranceView CreateDefault() =>  new SpecificationToleranceView()
        {
            AccuracyClass = string.Empty,
            Minimum = default,
            Maximum = default,
            Precision = default,
            ResolutionCount = decimal.Zero,
            EvaluationOrder = 1
        };
    }
}
