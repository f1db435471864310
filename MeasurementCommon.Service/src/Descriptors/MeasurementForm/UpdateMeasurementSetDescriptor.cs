/*
 * Groups the points and custom fields of one measurement set with the set's name, accreditation,
 * expected-value flag and rounding settings.
 */
namespace MeasurementCommon.Service.Descriptors.MeasurementForm;

/// <summary>
/// Represents the input data for consuming `SaveMeasurementSetCommand`
/// </summary>
public sealed class UpdateMeasurementSetDescriptor
{
    public int MeasurementSetId { get; set; }

    public bool IsAccredited { get; set; }

    public string MeasurementName { get; set; }

    public bool UseExpectedValue { get; set; }

    /// <summary>
    /// DecimalPlaces and SignificantFigures are both nullable, so either can be left unset.
    /// </summary>
    public int? DecimalPlaces { get; set; }

    public int? SignificantFigures { get; set; }

    public IEnumerable<UpdateMeasurementPointDescriptor> MeasurementPoints { get; set; }

    public IEnumerable<UpdateMeasurementFieldDescriptor> MeasurementFields { get; set; }
}
