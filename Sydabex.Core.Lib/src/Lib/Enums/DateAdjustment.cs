namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How a schedule's due date is adjusted.
    /// </summary>
    public enum DateAdjustment
    {
    }
}
