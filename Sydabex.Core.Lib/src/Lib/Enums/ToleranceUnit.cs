namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Unit of a tolerance.
    /// </summary>
    public enum ToleranceUnit
    {
        None = 0,
        Absolute = 1
    }
}
