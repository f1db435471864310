namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Hysteresis role of a measurement point; 0 means none.
    /// </summary>
    public enum HysteresisPoint
    {
    }
}
