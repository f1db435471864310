namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    using Sydabex.Core.Lib.Calculation;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// What is needed to convert the test accuracy ratio (TAR) of a measurement with the set's TAR conversion rule.
    /// </summary>
    public class TarConversionModel : BaseConversionModel
    {
        public ReadingEntryMath ReadingEntryMath { get; set; }
        public decimal? Nominal { get; set; }
        public decimal? ExpectedValue { get; set; }
        public bool UseExpectedValue { get; set; }
        public int? DecimalPlaces { get; set; }
        public int? SignificantFigures { get; set; }
        public MeasurementConversionRule TarConversionRule { get; set; }

        /// <summary>
        /// The value the readings are compared with: the expected value when the set uses it and
        /// the point has one, the nominal otherwise.
        /// </summary>
        public double? CalculatedExpectedValue => (double?)MeasurementMath.GetExpectedValue(Nominal, ExpectedValue, UseExpectedValue);
    }
}
