namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Source of a specification offered for selection.
    /// </summary>
    public enum SelectSpecificationType
    {
        Standard = 0,
        StandardId = Standard,
        Specification = 1,
        SavedSpecification = 2,
        MeasurementBatchId = SavedSpecification,
        MeasurementPoint = 3,
        AddForce = 4
    }
}
