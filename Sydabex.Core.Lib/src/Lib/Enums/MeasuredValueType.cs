namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How an uncertainty component's measured value is expressed.
    /// </summary>
    public enum MeasuredValueType
    {
        Absolute = 0
    }
}
