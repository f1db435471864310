namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Mode of a tolerance.
    /// </summary>
    public enum ToleranceMode
    {
        None = 0,
        A = 1
    }
}
