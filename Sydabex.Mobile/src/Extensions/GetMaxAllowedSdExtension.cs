/*
 * XAML markup extension that computes a maximum allowed value: |Nominal × Precision / 100| for
 * Percent, and |Precision| for ToolUnit. A null Precision gives null for either type, Percent with
 * a null Nominal gives null, and any other type throws.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Extensions
{
    [ContentProperty("Nominal")]
    public class GetMaxAllowedSdExtension : BindableObject, IMarkupExtension
    {
        public object Nominal { get; set; }
        public object Precision { get; set; }

        public object PrecisionTypee { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            const int unitToLsd = 100;
            // Nominal and Precision must hold boxed decimals or null, because a boxed int or
            // double fails this unboxing cast.
            decimal? nominal = (decimal?)Nominal;
            decimal? precision = (decimal?)Precision;
            var precisionType = (PrecisionType)PrecisionTypee;

            if (precision == null)
            {
                return null;
            }

            switch (precisionType)
            {
                case PrecisionType.Percent:
                    {
                        if (nominal == null)
                        {
                            return null;
                        }
                        var lsd = nominal * precision;
                        // For example, Nominal 50 and Precision 2 give 100 / 100 = 1; Nominal -50
                        // gives -1, which is returned as 1.
                        var maxAllowedSd = lsd / unitToLsd;

                        return Math.Abs(maxAllowedSd.Value);
                    }
                case PrecisionType.ToolUnit:
                    return Math.Abs(precision.Value);
                default:
                    throw new ArgumentOutOfRangeException(precisionType.ToString());
            }
        }
    }
}
