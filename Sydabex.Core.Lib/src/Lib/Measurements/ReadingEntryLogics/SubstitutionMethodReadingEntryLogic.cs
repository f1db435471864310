namespace Sydabex.Core.Lib.Measurements.ReadingEntryLogics
{
    /// <summary>
    /// Two indications are entered and the third part holds the reading derived from them; a
    /// missing third part is derived again.
    /// </summary>
    public class SubstitutionMethodReadingEntryLogic : ReadingEntryLogicBase
    {
        protected override double? GetValue(string[] parts)
        {
            var result = GetPart(parts, 2);
            if (result.HasValue) return result;

            var first = GetPart(parts, 0);
            var second = GetPart(parts, 1);

            return first.HasValue && second.HasValue ? CalculateValue(first.Value, second.Value) : (double?)null;
        }
    }
}
