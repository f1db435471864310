namespace Sydabex.Core.Lib.Measurements.ToolRange
{
    using System.Globalization;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Helpers for tool ranges.
    /// </summary>
    public static class ToolRangeUtil
    {
        /// <summary>
        /// Title of a range that has none of its own: "min - max unit", or just "value unit" for
        /// a test-value range whose bounds are one value.
        /// </summary>
        public static string ComposeRangeTitle(ToolRangeMode rangeMode, decimal rangeMin, decimal rangeMax, string unitOfMeasure)
        {
            var bounds = rangeMode == ToolRangeMode.TestValue && rangeMin == rangeMax
                ? rangeMin.ToString(CultureInfo.CurrentCulture)
                : $"{rangeMin.ToString(CultureInfo.CurrentCulture)} - {rangeMax.ToString(CultureInfo.CurrentCulture)}";

            return string.IsNullOrWhiteSpace(unitOfMeasure) ? bounds : $"{bounds} {unitOfMeasure}";
        }
    }
}
