/*
 * Holds one measurement point's nominal, expected, base and test values and tolerance limits. Each
 * numeric value sits beside the error text or decimal-place count that goes with it. All numbers
 * are nullable, so any of them may be missing.
 */
namespace Sydabex.Data.Views.Measurements
{
    public class MeasurementPointErrorsView
    {
        public decimal? Nominal { get; set; }

        public string NominalErrors { get; set; }

        public decimal? ExpectedValue { get; set; }

        /// <summary>
        /// ExpectedValueRaw is a string, unlike the decimal ExpectedValue above, and the two are
        /// set independently.
        /// </summary>
        public string ExpectedValueRaw { get; set; }

        public int? ExpectedValueDecimalPlaces { get; set; }

        public decimal? BaseValue { get; set; }

        public decimal? TestValue { get; set; }

        public decimal? ToleranceMinimum { get; set; }

        public decimal? ToleranceMaximum { get; set; }

        public int? ToleranceDecimalPlaces { get; set; }

        public string ToleranceErrors { get; set; }

        public string UnitOfMeasure { get; set; }
    }
}
