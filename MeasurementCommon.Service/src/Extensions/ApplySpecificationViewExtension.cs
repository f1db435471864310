using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;

namespace MeasurementCommon.Service.Extensions
{
    public static class ApplySpecificationViewExtension
    {
        /// <summary>
        /// As for a point: the larger of the range and the nominal, the range being the maximum
        /// or else the minimum.
        /// </summary>
        public static decimal? GetNominal(this ApplySpecificationView view)
        {
            var range = view.RangeMax ?? view.RangeMin;
            return range > view.Nominal ? range : view.Nominal ?? range;
        }

        public static string GetNominalString(this ApplySpecificationView view)
        {
            var rangeString = (view.RangeMaxString.IsNotNullOrWhiteSpace() ? view.RangeMaxString : null)
                ?? (view.RangeMinString.IsNotNullOrWhiteSpace() ? view.RangeMinString : null);
            return view.NominalString.Coalesce(rangeString);
        }
    }
}
