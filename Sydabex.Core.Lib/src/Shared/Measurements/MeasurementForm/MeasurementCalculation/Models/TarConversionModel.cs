namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models
{
    using Sydabex.Core.Lib.Calculation;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.Measurements.ReadingEntryLogics;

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

        /// <summary>
        /// The value of each reading of the stored values, for the formula of the conversion rule.
        /// </summary>
        public double?[] GetArrayOfValues(string values)
        {
            return ReadingEntryLogicFactory.Create(ReadingEntryLogic, ReadingEntryMath, default(DoubleSubstitutionSequence)).Deserialize(values, ReadingCount);
        }
    }
}
