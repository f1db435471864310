namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Order in which measurement points are listed.
    /// </summary>
    public enum MeasurementPointOrder
    {
        DisplayOrderAsc = 0,
        DisplayOrderDesc = 1,
        NominalAsc = 2,
        NominalDesc = 3,
        Ascending = 4,
        Descending = 5,
        Clockwise = 6,
        Anticlockwise = 7
    }
}
