namespace Sydabex.Core.Lib.Measurements.ReadingEntryLogics
{
    using System.ComponentModel;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// The entry logic of a measurement set. The math and double substitution sequence name no
    /// variants, so every stored value of them is handled alike.
    /// </summary>
    public static class ReadingEntryLogicFactory
    {
        public static IReadingEntryLogic Create(ReadingEntryLogic readingEntryLogic, ReadingEntryMath readingEntryMath, DoubleSubstitutionSequence doubleSubstitutionSequence)
        {
            switch (readingEntryLogic)
            {
                case ReadingEntryLogic.Measured:
                case ReadingEntryLogic.IIILogicRemarkS:
                    return new MeasuredValueReadingEntryLogic();
                case ReadingEntryLogic.DifferenceMethod:
                    return new DifferenceMethodReadingEntryLogic();
                case ReadingEntryLogic.SubstituionMethod:
                    return new SubstitutionMethodReadingEntryLogic();
                default:
                    throw new InvalidEnumArgumentException(nameof(readingEntryLogic), (int)readingEntryLogic, typeof(ReadingEntryLogic));
            }
        }
    }
}
