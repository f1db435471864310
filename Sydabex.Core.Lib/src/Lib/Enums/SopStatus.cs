namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// State of a standard operating procedure.
    /// </summary>
    public enum SopStatus
    {
    }
}
