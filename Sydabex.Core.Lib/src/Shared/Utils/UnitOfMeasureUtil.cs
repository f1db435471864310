using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Views;

namespace Sydabex.Core.Shared.Utils
{
    public static class UnitOfMeasureUtil
    {
        /// <summary>
        /// Converts a value in the unit of <paramref name="from"/> into the unit of
        /// <paramref name="to"/>, through the base unit of their conversion group. A linear unit
        /// is base = value * scale + offset; a logarithmic unit is value = logScale * log10(base / scale).
        /// A missing target leaves the value in the base unit.
        /// </summary>
        public static decimal? Convert(decimal? value, UnitOfMeasureConversionView from, UnitOfMeasureConversionView to)
        {
            if (!value.HasValue)
            {
                return null;
            }

            var baseValue = ToBase(value.Value, from);

            return to == null ? baseValue : FromBase(baseValue, to);
        }

        private static decimal ToBase(decimal value, UnitOfMeasureConversionView view)
        {
            var scale = view.ConversionScaleFactor ?? 1m;

            if (view.ConversionFormula == ConversionFormula.Logarithmic)
            {
                var logScale = (double)(view.ConversionLogScaleFactor ?? 1m);
                return scale * (decimal)Math.Pow(10d, (double)value / logScale);
            }

            return value * scale + (view.ConversionOffset ?? 0m);
        }

        private static decimal FromBase(decimal baseValue, UnitOfMeasureConversionView view)
        {
            var scale = view.ConversionScaleFactor ?? 1m;

            if (view.ConversionFormula == ConversionFormula.Logarithmic)
            {
                var logScale = (double)(view.ConversionLogScaleFactor ?? 1m);
                return (decimal)(logScale * Math.Log10((double)(baseValue / scale)));
            }

            return (baseValue - (view.ConversionOffset ?? 0m)) / scale;
        }
    }
}
