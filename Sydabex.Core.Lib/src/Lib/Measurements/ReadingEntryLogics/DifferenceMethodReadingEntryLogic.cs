namespace Sydabex.Core.Lib.Measurements.ReadingEntryLogics
{
    /// <summary>
    /// Two indications are entered; the reading is their difference.
    /// </summary>
    public class DifferenceMethodReadingEntryLogic : ReadingEntryLogicBase
    {
        protected override double? GetValue(string[] parts)
        {
            var first = GetPart(parts, 0);
            var second = GetPart(parts, 1);

            return first.HasValue && second.HasValue ? CalculateValue(first.Value, second.Value) : (double?)null;
        }
    }
}
