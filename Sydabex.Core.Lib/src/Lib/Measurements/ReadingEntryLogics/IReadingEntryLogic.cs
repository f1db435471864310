namespace Sydabex.Core.Lib.Measurements.ReadingEntryLogics
{
    using System.Collections.Generic;

    /// <summary>
    /// How the readings of one entry logic are entered, checked and read back from the stored
    /// values of a measurement (see <see cref="MeasurementValueUtil"/> for the stored form).
    /// </summary>
    public interface IReadingEntryLogic
    {
        /// <summary>
        /// The value of every reading, one per configured reading; null where none was entered.
        /// </summary>
        double?[] Deserialize(string values, int readings);

        /// <summary>
        /// The stored text of every reading, one per configured reading.
        /// </summary>
        string[] DeserializeToStringArray(string values, int readings);

        /// <summary>
        /// Messages for the entered parts of one reading that are not numbers; empty when all are.
        /// </summary>
        List<string> Validate(string[] values);

        /// <summary>
        /// The reading derived from its first and second part.
        /// </summary>
        double CalculateValue(double first, double second);
    }
}
