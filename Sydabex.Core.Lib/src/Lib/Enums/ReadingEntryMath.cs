namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Math applied to entered readings.
    /// </summary>
    public enum ReadingEntryMath
    {
    }
}
