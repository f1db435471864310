namespace Sydabex.Mobile.Enums
{
    /// <summary>
    /// The page of an order item's measurement screens the user is on. The default value (0) means
    /// no page is set.
    /// </summary>
    public enum MeasurementViewPage
    {
        Checklist = 1,
        AsFound,
        AsLeft,
        PartsAndLabors,
        Charges,
        LabelsAndReports,
        MeasurementPage,
        AdjustmentPage,
        PointByPointMeasurement,
        ReadingMeasurement
    }
}
