namespace Sydabex.Core.Lib.Measurements.MeasurementForm
{
    using System.Collections.Generic;
    using System.Globalization;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.SpecificationCalculation.Models;

    public static class MeasurementPointViewParameterExtension
    {
        /// <summary>
        /// The point's own values a range formula may use: its nominal. A missing view (a linked
        /// point without its own view) gives none.
        /// </summary>
        public static List<SpecificationCalculationParameterView> GetSpecificationRangeCalculationParameterViews(this MeasurementPointView view)
        {
            if (view == null) return new List<SpecificationCalculationParameterView>();

            return new List<SpecificationCalculationParameterView>
            {
                Create("@Nominal", view.Nominal, view.NominalString, view.UnitOfMeasure)
            };
        }

        /// <summary>
        /// The point's own values a tolerance or precision formula may use: its nominal and the
        /// range worked out by the range pass. A missing view gives none.
        /// </summary>
        public static List<SpecificationCalculationParameterView> GetSpecificationToleranceCalculationParameterViews(this MeasurementPointView view)
        {
            if (view == null) return new List<SpecificationCalculationParameterView>();

            return new List<SpecificationCalculationParameterView>
            {
                Create("@Nominal", view.Nominal, view.NominalString, view.UnitOfMeasure),
                Create("@RangeMin", view.RangeMinToApply, view.RangeMinToApplyString, view.UnitOfMeasure),
                Create("@RangeMax", view.RangeMaxToApply, view.RangeMaxToApplyString, view.UnitOfMeasure)
            };
        }

        private static SpecificationCalculationParameterView Create(string name, decimal? value, string text, string unit)
        {
            return new SpecificationCalculationParameterView
            {
                ParameterName = name,
                Value = value,
                Text = text ?? value?.ToString(CultureInfo.InvariantCulture),
                Unit = unit
            };
        }
    }
}
