namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of a category; service type queries read type 0.
    /// </summary>
    public enum CategoryType
    {
    }
}
