/*
 * Describes a measurement set within a batch, with its accreditation and expected-value flags, its
 * digit settings, and the points and custom fields it contains.
 */
using System.Collections.Generic;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Api
{
    public sealed class MeasurementSetUpdateView
    {
        public int MeasurementSetId { get; set; }
        public string MeasurementName { get; set; }
        public bool IsAccredited { get; set; }
        public bool UseExpectedValue { get; set; }
        /// <summary>
        /// DecimalPlaces and SignificantFigures are both nullable, so either, both or neither may
        /// be set.
        /// </summary>
        public int? DecimalPlaces { get; set; }
        public int? SignificantFigures { get; set; }
        public IEnumerable<MeasurementPointUpdateView> MeasurementPoints { get; set; }
        public IEnumerable<MeasurementFieldUpdateView> MeasurementFields { get; set; }
    }
}
