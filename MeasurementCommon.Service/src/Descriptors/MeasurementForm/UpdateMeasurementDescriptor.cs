namespace MeasurementCommon.Service.Descriptors.MeasurementForm;

/// <summary>
/// Used to map and hold the updated `MeasurementView` from the front-end
/// </summary>
public sealed class UpdateMeasurementDescriptor
{
    public int MeasurementId { get; set; }

    /// <summary>
    /// Declared non-null; the null-forgiving initializer only silences the compiler and does not
    /// supply a value.
    /// </summary>
    public string Values { get; set; } = null!;

    public int? Channel { get; set; }

    public string UpdatedBy { get; set; }

    public DateTime? UpdatedOn { get; set; }
}
