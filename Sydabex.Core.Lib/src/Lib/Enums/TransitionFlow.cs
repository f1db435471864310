namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Order workflow a transition belongs to.
    /// </summary>
    public enum TransitionFlow
    {
    }
}
