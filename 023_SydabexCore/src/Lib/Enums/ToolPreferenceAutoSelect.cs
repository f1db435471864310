namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Automatic selection of a preferred tool.
    /// </summary>
    public enum ToolPreferenceAutoSelect
    {
    }
}
