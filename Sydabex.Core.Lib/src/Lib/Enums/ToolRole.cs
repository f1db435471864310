namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Role of a tool.
    /// </summary>
    public enum ToolRole
    {
        ScientificInstrument = 4
    }
}
