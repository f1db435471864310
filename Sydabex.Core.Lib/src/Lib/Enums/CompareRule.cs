namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Rule used to compare values.
    /// </summary>
    public enum CompareRule
    {
    }
}
