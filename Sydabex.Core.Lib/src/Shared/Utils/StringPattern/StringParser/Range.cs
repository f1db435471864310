using System;

namespace Sydabex.Core.Shared.Utils.StringPattern.StringParser
{
    /// <summary>
    /// Closed range from Min to Max, both bounds included.
    /// </summary>
    public struct Range<T> where T : struct, IComparable<T>
    {
        public Range(T min, T max)
        {
            Min = min;
            Max = max;
        }

        public T Min { get; }

        public T Max { get; }

        /// <summary>
        /// A range is valid when Min does not exceed Max.
        /// </summary>
        public bool IsValid()
        {
            return Min.CompareTo(Max) <= 0;
        }

        /// <summary>
        /// True when both bounds are the same value, as a single number gives.
        /// </summary>
        public bool IsEquals()
        {
            return Min.CompareTo(Max) == 0;
        }

        public bool ContainsValue(T value)
        {
            return Min.CompareTo(value) <= 0 && Max.CompareTo(value) >= 0;
        }
    }
}
