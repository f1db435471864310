namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// What an attribute applies to.
    /// </summary>
    public enum AttributeScope
    {
    }
}
