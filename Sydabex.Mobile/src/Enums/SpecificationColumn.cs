namespace Sydabex.Mobile.Enums
{
    /// <summary>
    /// Column the specifications list is sorted by.
    /// </summary>
    public enum SpecificationColumn
    {
        Title,
        Subtitle,
        Specs,
        Group,
        Source
    }
}
