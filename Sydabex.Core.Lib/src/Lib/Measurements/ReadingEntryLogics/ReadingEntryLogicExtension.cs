namespace Sydabex.Core.Lib.Measurements.ReadingEntryLogics
{
    using Sydabex.Core.Lib.Enums;

    public static class ReadingEntryLogicExtension
    {
        /// <summary>
        /// The reading is one measured value rather than several entered parts.
        /// </summary>
        public static bool IsMeasuredValue(this ReadingEntryLogic readingEntryLogic)
        {
            return readingEntryLogic == ReadingEntryLogic.Measured || readingEntryLogic == ReadingEntryLogic.IIILogicRemarkS;
        }
    }
}
