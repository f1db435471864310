/*
 * Carries one batch in the nested update shape: a batch id and type plus the measurement sets it
 * contains.
 */
using Sydabex.Core.Lib.Enums;
using System.Collections.Generic;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Api
{
    public sealed class MeasurementBatchUpdateView
    {
        public int BatchId { get; set; }
        public MeasurementBatchType BatchType { get; set; }
        public IEnumerable<MeasurementSetUpdateView> MeasurementSets { get; set; }
    }
}
