namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Automatic selection of a preferred tool.
    /// </summary>
    public enum ToolPreferenceAutoSelect
    {
        Primary = 0,
        Secondary = 1,
        Auxiliary = 2
    }
}
