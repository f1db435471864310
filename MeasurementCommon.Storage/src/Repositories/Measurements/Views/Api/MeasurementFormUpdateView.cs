/*
 * Root of the update tree: a form holds batches, then sets, points and measurements.
 */
using System.Collections.Generic;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Api
{
    public sealed class MeasurementFormUpdateView
    {
        public IEnumerable<MeasurementBatchUpdateView> MeasurementBatches { get; set; }
    }
}
