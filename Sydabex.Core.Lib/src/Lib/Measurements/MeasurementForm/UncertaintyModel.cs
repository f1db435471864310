namespace Sydabex.Core.Lib.Measurements.MeasurementForm
{
    /// <summary>
    /// The measurement uncertainty to write on a measurement when it is recalculated, as
    /// displayed (entered by hand or calculated from a budget).
    /// </summary>
    public class UncertaintyModel
    {
        public UncertaintyModel(string displayUncertainty)
        {
            DisplayUncertainty = displayUncertainty;
        }

        public string DisplayUncertainty { get; }
    }
}
