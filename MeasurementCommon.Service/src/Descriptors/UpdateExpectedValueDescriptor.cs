/*
 * Carries test and base values, both as strings, for one measurement point.
 */
namespace MeasurementCommon.Service.Descriptors;

public sealed class UpdateExpectedValueDescriptor
{
    public int MeasurementPointId { get; set; }
    public string TestValue { get; set; }
    public string BaseValue { get; set; }
}
