namespace Sydabex.Core.Lib.Measurements.DecimalPlaces.DecimalPlaceLogics
{
    using System.Linq;
    using Sydabex.Core.Lib.Measurements.ReadingEntryLogics;
    using Sydabex.Core.Lib.Utils;

    /// <summary>
    /// The first reading entered fixes the decimal places: as many as its most precise typed part.
    /// </summary>
    public class FirstReadingLogic
    {
        private readonly string[] _values;
        private readonly int _enteredParts;

        public FirstReadingLogic(string[] values, int enteredParts)
        {
            _values = values ?? new string[0];
            _enteredParts = enteredParts;
        }

        /// <summary>
        /// Zero while no reading is entered.
        /// </summary>
        public int GetDecimalPlaces()
        {
            var firstReading = _values
                .Select(item => (MeasurementValueUtil.GetValue(item, false) ?? string.Empty).Split(';').Take(_enteredParts).Where(part => !string.IsNullOrWhiteSpace(part)).ToArray())
                .FirstOrDefault(parts => parts.Any());

            return firstReading?.Max(part => DoubleUtil.GetDecimalPointPlacesCount(part)) ?? 0;
        }
    }
}
