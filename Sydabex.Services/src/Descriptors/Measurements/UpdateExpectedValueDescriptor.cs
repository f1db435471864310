/*
 * Bundles a measurement point id with its test and base values, which are kept as strings.
 */
namespace Sydabex.Services.Descriptors.Measurements
{
    public class UpdateExpectedValueDescriptor
    {
        public int MeasurementPointId { get; set; }

        public string TestValue { get; set; }

        public string BaseValue { get; set; }

        /// <summary>
        /// The setters stay public, so values set here can still be changed later.
        /// </summary>
        public UpdateExpectedValueDescriptor(int pointId, string testValue, string baseValue)
        {
            MeasurementPointId = pointId;
            TestValue          = testValue;
            BaseValue          = baseValue;
        }
    }

}
