using System.Collections.Generic;
using Sydabex.Core.Lib.Measurements.ErrorCorrection.Models;

namespace MeasurementCommon.Service.Extensions
{
    /// <summary>
    /// Extension class for CorrectedReadingModel methods.
    /// </summary>
    public static class CorrectedReadingModelExtension
    {
        #region Extensions

        /// <summary>
        /// It replaces the specified corrected reading model, parameter by parameter, if its index is available; otherwise, it creates a new one.
        /// </summary>
        /// <param name="source">Corrected reading model list</param>
        /// <param name="indexInArray">Index to replace</param>
        /// <param name="correctedReadingModel">Corrected reading model</param>
        public static void ReplaceOrAdd(this List<CorrectedReadingModel> source, int indexInArray, CorrectedReadingModel correctedReadingModel)
        {
            // Any out-of-range index, negative or at or beyond the count, appends instead of
            // throwing, so the item may end up at a different index than requested.
            if (indexInArray >= 0 && indexInArray < source.Count)
            {
                // The whole element is swapped for the given instance; nothing is copied field by
                // field.
                source[indexInArray] = correctedReadingModel;
            }
            else
            {
                source.Add(correctedReadingModel);
            }
        }

        /// <summary>
        /// It applies decimal places and significant figures rounding to the specified corrected reading model list.
        /// </summary>
        /// <param name="source">Corrected reading model list</param>
        /// <param name="decimalPlaces">Decimal places</param>
        /// <param name="isSignificantFiguresRounding">Is significant figures rounding</param>
        public static void ApplyDecimalPlacesAndIsSignificantFiguresRounding(this List<CorrectedReadingModel> source, int? decimalPlaces, bool isSignificantFiguresRounding)
        {
            // Mutates every element in place; an empty list is left unchanged, and a null
            // decimal-places value is written through as null.
            foreach (CorrectedReadingModel m in source)
            {
                m.CorrectedDecimalPlaces = decimalPlaces;
                m.IsSignificantRounding = isSignificantFiguresRounding;
            }
        }

        #endregion Extensions
    }
}
