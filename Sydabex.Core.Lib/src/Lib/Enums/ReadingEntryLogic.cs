namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How readings are entered for a measurement point.
    /// </summary>
    public enum ReadingEntryLogic
    {
        Measured = 0,
        DifferenceMethod = 1,
        SubstituionMethod = 2,
        IIILogicRemarkS = 3
    }
}
