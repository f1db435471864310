namespace MeasurementCommon.Storage.Repositories.Measurements.Views.ExpectedValue
{
    /// <summary>
    /// Nominal and expected values of a point for one parameter; both may be null.
    /// </summary>
    public class ExpectedValueView
    {
        /// <summary>
        /// Identity of measurement point.
        /// </summary>
        public int MeasurementPointId { get; set; }
        /// <summary>
        /// Nominal value measured from equipment.
        /// </summary>
        public decimal? Nominal { get; set; }
        /// <summary>
        /// Expected value.
        /// </summary>
        public decimal? ExpectedValue { get; set; }
        /// <summary>
        /// Tells whether ExpectedValue or Nominal applies.
        /// </summary>
        public bool UseExpectedValue { get; set; }
        /// <summary>
        /// Identity of the parameter.
        /// </summary>
        public int ParameterId { get; set; }
    }
}
