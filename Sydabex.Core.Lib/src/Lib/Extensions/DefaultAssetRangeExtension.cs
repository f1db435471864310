using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Extensions
{
    public static class DefaultAssetRangeExtension
    {
        /// <summary>
        /// The raised variant of the range; a range without one stays the same.
        /// </summary>
        public static DefaultAssetRange ToUp(this DefaultAssetRange range)
        {
            return range == DefaultAssetRange.Nominal1 ? DefaultAssetRange.Nominal1Up : range;
        }

        /// <summary>
        /// The lowered variant of the range; a range without one stays the same.
        /// </summary>
        public static DefaultAssetRange ToDown(this DefaultAssetRange range)
        {
            return range == DefaultAssetRange.Nominal1 ? DefaultAssetRange.Nominal1Down : range;
        }
    }
}
