/*
 * Deletes measurement point tool ranges as one batch: it loads the ranges for the given ids
 * through the measurement unit of work, stages their removal and saves it with a single
 * CompleteAsync(false).
 */
using System.Threading.Tasks;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using Sydabex.Core.Lib.Extensions;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed class MeasurementPointToolRangeService : IMeasurementPointToolRangeService
    {
        private readonly IMeasurementUnitOfWork _uow;

        public MeasurementPointToolRangeService(IMeasurementUnitOfWork uow)
        {
            _uow = uow;
        }

        public async Task DeleteMeasurementPointToolRangesAsync(int[] measurementPointToolRangeIds)
        {
            var measurementPointToolRanges = await _uow.MeasurementPointToolRangeRepository.GetMeasurementPointToolRangesAsync(measurementPointToolRangeIds);

            // If the lookup returns nothing, the method exits without calling CompleteAsync, so an
            // id list that matches no ranges writes nothing.
            if (measurementPointToolRanges.Empty())
            {
                return;
            }

            _uow.MeasurementPointToolRangeRepository.RemoveRange(measurementPointToolRanges);
            await _uow.CompleteAsync(false);
        }
    }
}
