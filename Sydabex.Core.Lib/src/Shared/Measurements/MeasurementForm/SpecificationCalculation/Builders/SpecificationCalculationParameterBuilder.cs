namespace Sydabex.Core.Shared.Measurements.MeasurementForm.SpecificationCalculation.Builders
{
    /// <summary>
    /// Names of the specification calculation parameters that carry the point's own precision
    /// and tolerance.
    /// </summary>
    public class SpecificationCalculationParameterBuilder
    {
        public const string Precision = "@Precision";
        public const string Tolerance = "@Tolerance";
    }
}
