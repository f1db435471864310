namespace Sydabex.Core.Lib.Measurements.ReadingEntryLogics
{
    /// <summary>
    /// The reading is the one value entered.
    /// </summary>
    public class MeasuredValueReadingEntryLogic : ReadingEntryLogicBase
    {
        protected override double? GetValue(string[] parts)
        {
            return GetPart(parts, 0);
        }
    }
}
