namespace Sydabex.Core.Lib.Measurements.DecimalPlaces.DecimalPlaceLogics
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Decimal places taken from the readings as entered, for the given entry logic.
    /// </summary>
    public static class FirstReadingLogicFactory
    {
        public static FirstReadingLogic Create(ReadingEntryLogic readingEntryLogic, string[] values)
        {
            // The substitution method derives its third part, so only the two typed parts count.
            var enteredParts = readingEntryLogic == ReadingEntryLogic.Measured || readingEntryLogic == ReadingEntryLogic.IIILogicRemarkS ? 1 : 2;

            return new FirstReadingLogic(values, enteredParts);
        }
    }
}
