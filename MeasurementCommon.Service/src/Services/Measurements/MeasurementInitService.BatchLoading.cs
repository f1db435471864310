/*
 * Assembles a measurement batch model for one batch id by loading every related collection for the
 * whole batch in a few repository queries, then distributing the rows to their owners in memory.
 * Sets receive their points and fields, and each point receives its readings, tolerances, tool
 * ranges and a condition. The batch row is fetched and checked first, so a missing id fails before
 * any other query runs. A sandbox condition is attached last, depending on the sets' environment
 * masks.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Resources;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MediatR;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions.Database;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Core.Lib.OperationInterpreters;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Measurements.MeasurementForm.SpecificationCalculation.Models;
using Sydabex.Core.Shared.Measurements.ToolRange;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Core.Lib.Utils;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementInitService : IMeasurementInitService
    {
        /// <summary>
        /// Builds the batch model with every set, point, field, reading, tolerance, tool range and
        /// condition attached. Throws SydabexNotFoundException when no batch has this id.
        /// </summary>
        public async Task<Sydabex.Core.Lib.Models.Measurements.MeasurementBatchModel> LoadMeasurementBatchAndRelatedAsync(int measurementBatchId)
        {
            // Checked before the related queries so an unknown id throws without loading anything
            // else.
            var mBatch = await _uow.MeasurementBatchRepository.GetMeasurementBatchModelAsync(measurementBatchId);

            if (mBatch == null)
                throw new SydabexNotFoundException(Message.NotFoundException_MeasurementBatch_Not_FoundId);

            // Each query below is awaited one after another on the same unit of work and returns
            // rows for the whole batch, which the loops then filter by set or point id.
            var measurements = await _uow.MeasurementSetRepository.GetMeasurementModelsAsync(measurementBatchId);
            var measurementPointViews = await _uow.MeasurementSetRepository.GetMeasurementPointRelatedViewsAsync(measurementBatchId);

            var measurementToolFormViews = await _uow.MeasurementToolRepository.GetMeasurementToolFormViewsAsync(measurementBatchId);
            // Every point view is paired with the complete list of tool form views; Create
            // receives the whole list, not a per-point subset.
            var measurementPoints = measurementPointViews
                .Select(item => Sydabex.Core.Lib.Models.Measurements.MeasurementPointModel.Create(item, measurementToolFormViews)).ToList();
            var measurementSets = await _uow.MeasurementSetRepository.GetMeasurementSetRelatedModelsAsync(measurementBatchId);
            var pointTolerances = await _uow.MeasurementSetRepository.GetMeasurementPointToleranceRelatedModelsAsync(measurementBatchId);
            var measurementFields = await _uow.MeasurementSetRepository.GetMeasurementFieldRelatedModelsAsync(measurementBatchId);
            var toolRanges = await _uow.MeasurementSetRepository.GetMeasurementPointToolRangeRelatedModelsAsync(measurementBatchId);
            var measurementConditionViews = await _uow.MeasurementRepository.GetMeasurementToolAndConditionViewsAsync(measurementBatchId);

            foreach (var measurementSet in measurementSets)
            {
                // The client's local time comes from the shared measurement context and is copied
                // onto every set.
                measurementSet.ClientLocalTime = _measurementContext.ClientLocalTime;
                // Only points belonging to this set are kept, sorted by DisplayOrder; fields below
                // follow the same rule.
                measurementSet.MeasurementPoints = measurementPoints
                    .Where(item => item.MeasurementSetId == measurementSet.Id)
                    .OrderBy(item => item.DisplayOrder)
                    .ToList();
                measurementSet.MeasurementFields = measurementFields
                    .Where(item => item.MeasurementSetId == measurementSet.Id)
                    .OrderBy(item => item.DisplayOrder)
                    .ToList();

                foreach (var measurementPoint in measurementSet.MeasurementPoints)
                {
                    // Readings on channels above the point's ChannelCount are dropped; for
                    // example, with ChannelCount 2 and readings on channels 3, 1 and 2, the point
                    // keeps channels 1 and 2 in that order.
                    measurementPoint.Measurements = measurements
                        .Where(item => item.MeasurementPointId == measurementPoint.Id)
                        .Where(item => item.Channel <= measurementPoint.ChannelCount)
                        .OrderBy(item => item.Channel)
                        .ToList();

                    // Tolerances are sorted by EvaluationOrder, so their list order follows that
                    // field rather than the order they are returned in.
                    measurementPoint.MeasurementPointTolerances = pointTolerances
                        .Where(item => item.MeasurementPointId == measurementPoint.Id)
                        .OrderBy(item => item.EvaluationOrder)
                        .ToList();

                    // Tool ranges are filtered but not sorted, so they keep the order the
                    // repository returned.
                    measurementPoint.MeasurementPointToolRanges = toolRanges
                        .Where(item => item.MeasurementPointId == measurementPoint.Id)
                        .ToList();

                    // After the channel sort this is the lowest-channel reading; a point with no
                    // readings keeps whatever condition it already had.
                    var measurement = measurementPoint.Measurements.FirstOrDefault();
                    if (measurement != null)
                    {
                        var measurementConditionView = measurementConditionViews.FirstOrDefault(item => item.MeasurementId == measurement.Id);
                        if (measurementConditionView != null)
                            measurementPoint.MeasurementCondition = measurementConditionView.MeasurementConditionModel;
                    }
                }
            }

            mBatch.MeasurementSets = measurementSets;
            // The sandbox condition is loaded, keyed by the batch's ServiceOrderItemId, only when
            // IsEnvironmentLess reports false for the collected set masks.
            if (!EnvironmentUtils.IsEnvironmentLess(measurementSets.Select(item => item.EnvironmentMask)))
                mBatch.SandboxCondition = await _uow.MeasurementConditionRepository.LoadSandboxConditionModelAsync(mBatch.ServiceOrderItemId); //Add the sandbox condition

            return mBatch;
        }
    }
}
