/*
 * Carries a measurement point together with two flags about its expected value: whether it is used
 * and whether it is set from the tool.
 */
using MeasurementCommon.Domain.Models.Measurements;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.ExpectedValue
{
    public class ExpectedValuePointView
    {
        public bool UseExpectedValue { get; set; }
        public bool SetExpectedValueFromTool { get; set; }
        public MeasurementPoint MeasurementPoint { get; set; }
    }
}
