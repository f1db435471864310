namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Visibility of a service group; 1 is visible to providers only.
    /// </summary>
    public enum ServiceGroupVisibility
    {
        Public = 0,
        Invisible = 2
    }
}
