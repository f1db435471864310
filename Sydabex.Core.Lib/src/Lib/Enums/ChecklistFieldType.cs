namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Value type of a checklist field, which picks its validator.
    /// </summary>
    public enum ChecklistFieldType
    {
        Integer = 0,
        Double = 1,
        String = 2,
        Boolean = 3,
        Date = 4,
        List = 5,
        DateTime = 6
    }
}
