using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Utils
{
    public static class PrepStrategyUtil
    {
        /// <summary>
        /// The text prepared by the strategy; null stays null.
        /// </summary>
        public static string ApplyStrategy(this string value, PrepStrategy strategy)
        {
            switch (strategy)
            {
                case PrepStrategy.Trim:
                    return value?.Trim();
                default:
                    throw new ArgumentOutOfRangeException(nameof(strategy), strategy, null);
            }
        }
    }
}
