namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.CalculatedResults
{
    /// <summary>
    /// The hysteresis of a reading: the gap between its mean and the mean of the linked point;
    /// null when it cannot be worked out.
    /// </summary>
    public class HysteresisCalculatedResult
    {
        public HysteresisCalculatedResult(double? value)
        {
            Value = value;
        }

        public double? Value { get; }

        public static HysteresisCalculatedResult CreateEmpty()
        {
            return new HysteresisCalculatedResult(null);
        }
    }
}
