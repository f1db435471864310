namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Order workflow transition.
    /// </summary>
    public enum Transition
    {
    }
}
