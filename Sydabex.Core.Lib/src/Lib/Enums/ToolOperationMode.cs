namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Operation mode of a tool.
    /// </summary>
    public enum ToolOperationMode
    {
    }
}
