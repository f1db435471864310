/*
 * Read by UnitOfMeasureUtil.Convert, where any formula but Logarithmic is linear, null scale
 * factors count as 1 and a null offset as 0.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Views
{
    public class UnitOfMeasureConversionView
    {
        public int ParameterId { get; set; }
        public int? BaseParameterId { get; set; }
        public ConversionFormula ConversionFormula { get; set; }
        public decimal? ConversionScaleFactor { get; set; }
        public decimal? ConversionLogScaleFactor { get; set; }
        public decimal? ConversionOffset { get; set; }
        public string ConversionGroup { get; set; }
    }
}
