namespace Sydabex.Mobile.Enums
{
    /// <summary>
    /// Kind of a checklist field on screen: the values of ChecklistFieldType (same numbers, so a
    /// mapped field keeps its kind) and Label for the plain text between fields.
    /// </summary>
    public enum ServiceOrderItemFieldType
    {
        Int = 0,
        Double = 1,
        String = 2,
        Boolean = 3,
        Date = 4,
        List = 5,
        DateTime = 6,
        Label = 7
    }
}
