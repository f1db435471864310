/*
 * Builds a new as-left measurement batch by copying an as-found batch together with its
 * measurements, sets, points, point tool ranges, point tolerances, conditions, condition factors
 * and, on request, custom fields. All source rows are read and cloned first. Then the current
 * as-left batch and its related data are deleted, and the clones get zeroed keys and are relinked
 * to one another through object references, matched by the source keys they still carry.
 * Descriptor flags decide whether measured data and specifications are reset. The clones are saved
 * in one CompleteAsync call, two order-item events are published and the new batch key is
 * returned.
 */
using MeasurementCommon.Domain.Models.Companies;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Service.Communications.Events;
using MeasurementCommon.Service.Communications.Events.ServiceOrders;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Specifications.Measurements;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions.Database;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Core.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementInitService : IMeasurementInitService
    {
        /// <summary>
        /// Returns the key of the newly saved as-left batch; the as-left batch named in the
        /// descriptor is replaced, not updated.
        /// </summary>
        public async Task<int> CloneAsFoundAsync(CloneAsFoundDescriptor descriptor)
        {
            // If both ids were equal, the delete step further down would remove the very batch
            // being copied, so equal ids are rejected up front.
            if (descriptor.AsFoundMeasurementBatchId == descriptor.AsLeftMeasurementBatchId)
            {
                throw new SydabexNotFoundException();
            }

            // Measurements are the anchor of the copy: their point ids drive which points, tool
            // ranges and tolerances are fetched.
            var measurementsAsFoundSpec = new MeasurementInMeasurementBatchSpecification(descriptor.AsFoundMeasurementBatchId);
            var measurementsAsFound = await _uow.MeasurementRepository.GetMeasurementsAsync(measurementsAsFoundSpec);

            // An as-found batch with no measurements gives nothing to clone and is reported as not
            // found.
            if (measurementsAsFound.Empty())
            {
                throw new SydabexNotFoundException();
            }

            var originalMeasurementBatch = await _uow.MeasurementBatchRepository.FindAsync(descriptor.AsFoundMeasurementBatchId);

            // Clone of the source batch; it keeps the source's ServiceOrderItemId, which the
            // events at the end rely on, while its key and type are rewritten further down.
            var clonedMeasurementBatch = originalMeasurementBatch.CloneProperties(true);

            // Several measurements can share a point, so this list may hold repeated ids; it is
            // passed to both lookups as is.
            var measurementPointIds = measurementsAsFound.Select(m => m.MeasurementPointId).ToList();

            var measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(measurementPointIds, false, true);

            var clonedMeasurementPoints = measurementPoints.Select(mp => mp.CloneProperties(true)).ToList();

            // Tool ranges come from the navigation collection loaded with the points, not from a
            // separate query.
            var clonedMeasurementPointToolRanges = measurementPoints.SelectMany(mp => mp.MeasurementPointToolRanges).Select(mptr => mptr.CloneProperties(true)).ToList();

            var measurementPointTolerancesSpec = new MeasurementPointTolerancesByPointsSpecification(measurementPointIds.ToArray());
            var measurementPointTolerances = await _uow.MeasurementPointToleranceRepository.GetMeasurementPointTolerancesAsync(measurementPointTolerancesSpec);
            // Distinct on the fetched entities keeps one clone per returned tolerance object
            // before relinking.
            var clonedMeasurementPointTolerances = measurementPointTolerances.Distinct().Select(mpt => mpt.CloneProperties(true)).ToList();

            var measurementSetsAsFound = await _uow.MeasurementSetRepository.GetMeasurementSetsByBatchesAsync(new[] { descriptor.AsFoundMeasurementBatchId });
            var clonedMeasurementSets = measurementSetsAsFound.Distinct().Select(ms => ms.CloneProperties(true)).ToList();

            var measurementConditionsAsFound = await _uow.MeasurementConditionRepository.GetMeasurementConditionsByBatchesAsync(new[] { descriptor.AsFoundMeasurementBatchId }, true);
            var clonedMeasurementConditions = measurementConditionsAsFound.Distinct().Select(mc => mc.CloneProperties(true)).ToList();
            // Only conditions with a non-null, non-empty factor collection are flattened, so
            // SelectMany never meets a null list.
            var clonedMeasurementConditionFactors = measurementConditionsAsFound.Where(x => x.MeasurementConditionFactors != null).Where(x => x.MeasurementConditionFactors.Any()).SelectMany(mc => mc.MeasurementConditionFactors).Distinct().Select(mcf => mcf.CloneProperties(true)).ToList();

            var clonedMeasurements = measurementsAsFound.Select(x => x.CloneProperties(true)).ToList();

            // Taken while the cloned sets still carry their source keys, which is what the field
            // lookup needs.
            var clonedMeasurementSetOriginalIds = clonedMeasurementSets.Select(x => x.Id).ToList();

            // With CopyCustomFields off an empty list is used, so the AddRange further down still
            // receives a valid collection.
            var clonedMeasurementFields = descriptor.CopyCustomFields
                ? (await _uow.MeasurementFieldRepository.GetMeasurementFieldsByMeasurementSetIdsAsync(clonedMeasurementSetOriginalIds)).Distinct().Select(mf => mf.CloneProperties(true)).ToList()
                : new List<MeasurementField>();

            // Runs only after every source row has been read and cloned, and before any clone is
            // added, so the old as-left data is gone before the new batch is staged.
            await DeleteMeasurementBatchesAndRelatedAsync(new[] { descriptor.AsLeftMeasurementBatchId });

            foreach (var clonedMeasurementSet in clonedMeasurementSets)
            {
                // The source key must be captured before Id is zeroed below, because points and
                // fields are matched on it.
                var originalMeasurementSetId = clonedMeasurementSet.Id;

                var clonedMeasurementPointsToLink = clonedMeasurementPoints.Where(mp => mp.MeasurementSetId == originalMeasurementSetId).ToList();

                // Zeroing the key and foreign key and setting the MeasurementBatch reference makes
                // the set belong to the new batch object, which has no key of its own yet.
                clonedMeasurementSet.Id = 0;
                clonedMeasurementSet.ToolType = null;
                clonedMeasurementSet.Technique = null;
                clonedMeasurementSet.MeasurementPoints = null;
                clonedMeasurementSet.MeasurementBatchId = 0;
                clonedMeasurementSet.MeasurementBatch = clonedMeasurementBatch;
                clonedMeasurementSet.MeasurementFields = null;

                // Points are moved to the new set by reference; their own Id is left intact here
                // because the next loop still matches measurements, tolerances and tool ranges by
                // it.
                foreach (var clonedMeasurementPoint in clonedMeasurementPointsToLink)
                {
                    clonedMeasurementPoint.MeasurementSetId = 0;
                    clonedMeasurementPoint.MeasurementSet = clonedMeasurementSet;
                }

                if (descriptor.CopyCustomFields)
                {
                    // Fields are matched by their source set key, which is still unchanged at this
                    // point.
                    var clonedMeasurementFieldsToLink = clonedMeasurementFields.Where(mf => mf.MeasurementSetId == originalMeasurementSetId).ToList();

                    foreach (var clonedMeasurementField in clonedMeasurementFieldsToLink)
                    {
                        clonedMeasurementField.Id = 0;
                        clonedMeasurementField.MeasurementSetId = 0;
                        clonedMeasurementField.MeasurementSet = clonedMeasurementSet;
                    }
                }
            }

            foreach (var measurementPoint in clonedMeasurementPoints)
            {
                // All three matches are collected before the point's Id is zeroed; doing it
                // afterwards would match nothing.
                var clonedMeasurementsAsFoundToLink = clonedMeasurements.Where(x => x.MeasurementPointId == measurementPoint.Id).ToList();
                var clonedMeasurementPointTolerancesToLink = clonedMeasurementPointTolerances.Where(mpt => mpt.MeasurementPointId == measurementPoint.Id).ToList();
                var clonedMeasurementPointToolRangesToLink = clonedMeasurementPointToolRanges.Where(mptr => mptr.MeasurementPointId == measurementPoint.Id).ToList();

                measurementPoint.Id = 0;
                measurementPoint.Parameter = null;
                measurementPoint.DataVersion = null;
                measurementPoint.Measurements = null;
                // The tolerance is rebuilt through Tolerance.Create from its minimum, maximum,
                // precision and resolution count instead of keeping the cloned object as is.
                measurementPoint.Tolerance = Tolerance.Create(measurementPoint.Tolerance.Minimum, measurementPoint.Tolerance.Maximum, measurementPoint.Tolerance.Precision, measurementPoint.Tolerance.ResolutionCount);
                // The point's own tool tolerance is not carried over; it starts from the default.
                measurementPoint.ToolTolerance = Tolerance.CreateDefault();
                measurementPoint.MeasurementTool = null;
                measurementPoint.MeasurementAdditionalTool = null;

                foreach (var clonedMeasurementPointToolRange in clonedMeasurementPointToolRangesToLink)
                {
                    clonedMeasurementPointToolRange.Id = 0;
                    clonedMeasurementPointToolRange.MeasurementPointId = 0;
                    clonedMeasurementPointToolRange.MeasurementPoint = measurementPoint;
                    // Same rebuild as the point tolerance, while the ToolRange reference is
                    // cleared on the next line.
                    clonedMeasurementPointToolRange.ToolTolerance = Tolerance.Create(clonedMeasurementPointToolRange.ToolTolerance.Minimum, clonedMeasurementPointToolRange.ToolTolerance.Maximum, clonedMeasurementPointToolRange.ToolTolerance.Precision, clonedMeasurementPointToolRange.ToolTolerance.ResolutionCount);
                    clonedMeasurementPointToolRange.ToolRange = null;
                }

                foreach (var clonedMeasurementPointTolerance in clonedMeasurementPointTolerancesToLink)
                {
                    clonedMeasurementPointTolerance.Id = 0;
                    clonedMeasurementPointTolerance.MeasurementPointId = 0;
                    clonedMeasurementPointTolerance.MeasurementPoint = measurementPoint;
                    clonedMeasurementPointTolerance.Tolerance = Tolerance.Create(clonedMeasurementPointTolerance.Tolerance.Minimum, clonedMeasurementPointTolerance.Tolerance.Maximum, clonedMeasurementPointTolerance.Tolerance.Precision, clonedMeasurementPointTolerance.Tolerance.ResolutionCount);
                }

                foreach (var clonedMeasurementAsFound in clonedMeasurementsAsFoundToLink)
                {
                    // Only the point link is changed here; MeasurementConditionId stays, because
                    // the condition loop below still matches on it.
                    clonedMeasurementAsFound.MeasurementPointId = 0;
                    clonedMeasurementAsFound.MeasurementPoint = measurementPoint;
                }
            }

            foreach (var clonedMeasurementCondition in clonedMeasurementConditions)
            {
                // As with points, both matches run on the condition's source key before it is
                // zeroed.
                var clonedMeasurementsAsFoundToLink = clonedMeasurements.Where(mc => mc.MeasurementConditionId == clonedMeasurementCondition.Id).ToList();
                var clonedMeasurementConditionFactorsToLink = clonedMeasurementConditionFactors.Where(mcf => mcf.MeasurementConditionId == clonedMeasurementCondition.Id).ToList();

                clonedMeasurementCondition.Id = 0;
                clonedMeasurementCondition.DataVersion = null;
                clonedMeasurementCondition.Measurements = null;
                clonedMeasurementCondition.ServiceOrderItem = null;
                clonedMeasurementCondition.MeasurementConditionFactors = null;

                foreach (var clonedMeasurementAsFound in clonedMeasurementsAsFoundToLink)
                {
                    clonedMeasurementAsFound.MeasurementConditionId = 0;
                    clonedMeasurementAsFound.MeasurementCondition = clonedMeasurementCondition;
                }

                // Factors are relinked here, but their keys are zeroed in the separate loop below,
                // which touches every cloned factor, including one whose condition is not among
                // the cloned conditions.
                foreach (var clonedMeasurementConditionFactor in clonedMeasurementConditionFactorsToLink)
                {
                    clonedMeasurementConditionFactor.MeasurementConditionId = 0;
                    clonedMeasurementConditionFactor.MeasurementCondition = clonedMeasurementCondition;
                }
            }

            foreach (var clonedMeasurementConditionFactor in clonedMeasurementConditionFactors)
            {
                clonedMeasurementConditionFactor.Id = 0;
            }

            // The current employee and the client's local time stamp both the batch and every
            // cloned measurement.
            var currentUserAlias = _measurementContext.Employee.AliasFullName;
            var currentUserId = _measurementContext.Employee.Id;
            var currentUserDateTime = _measurementContext.ClientLocalTime;

            clonedMeasurementBatch.Id = 0;
            // The copy becomes the as-left counterpart of the as-found source, started by the
            // current user at the client's local time, with no entries recorded yet.
            clonedMeasurementBatch.BatchType = MeasurementBatchType.AsLeft;
            clonedMeasurementBatch.DataVersion = null;
            clonedMeasurementBatch.ServiceOrderItem = null;
            clonedMeasurementBatch.Measurements = null;
            clonedMeasurementBatch.MeasurementSets = null;
            clonedMeasurementBatch.CommencedById = currentUserId;
            clonedMeasurementBatch.CommencedOn = currentUserDateTime;
            clonedMeasurementBatch.FirstEntryOn = null;
            clonedMeasurementBatch.LastEntryOn = null;

            // Each measurement is moved to the new batch by reference, its tool links are dropped
            // and its technician is set to the current user.
            foreach (var clonedMeasurement in clonedMeasurements)
            {
                clonedMeasurement.Id = 0;
                clonedMeasurement.MeasurementBatchId = 0;
                clonedMeasurement.MeasurementBatch = clonedMeasurementBatch;
                clonedMeasurement.DataVersion = null;
                clonedMeasurement.ServiceOrderItem = null;
                clonedMeasurement.MeasurementTool = null;
                clonedMeasurement.MeasurementAdditionalTool = null;
                clonedMeasurement.UpdateTechnician(currentUserId, currentUserAlias, currentUserDateTime);
            }

            // Runs after all relinking, so the resets act on the final clones; when CopyData is
            // on, measured values travel with the copy.
            if (!descriptor.CopyData)
            {
                foreach (var clonedMeasurement in clonedMeasurements)
                {
                    clonedMeasurement.ResetMeasurementData();
                }

                foreach (var clonedMeasurementSet in clonedMeasurementSets)
                {
                    clonedMeasurementSet.ResetMeasurementData();
                }

                foreach (var clonedMeasurementPoint in clonedMeasurementPoints)
                {
                    clonedMeasurementPoint.ResetMeasurementData();
                }

                foreach (var clonedMeasurementCondition in clonedMeasurementConditions)
                {
                    clonedMeasurementCondition.ResetMeasurementData();
                }

                foreach (var clonedMeasurementConditionFactor in clonedMeasurementConditionFactors)
                {
                    clonedMeasurementConditionFactor.ResetMeasurementData();
                }

                clonedMeasurementBatch.ResetMeasurementData();
            }

            // Tool range pruning sits inside this branch, so with CopySpecifications on every
            // cloned tool range is kept.
            if (!descriptor.CopySpecifications)
            {
                clonedMeasurementBatch.ResetSpecifications();

                foreach (var clonedMeasurementSet in clonedMeasurementSets)
                {
                    clonedMeasurementSet.ResetSpecifications();
                }

                foreach (var clonedMeasurementPoint in clonedMeasurementPoints)
                {
                    // The selection flags read below are those left after ResetSpecifications has
                    // run on the point.
                    clonedMeasurementPoint.ResetSpecifications();

                    // The point's clones staged in clonedMeasurementPointToolRanges: a range taken
                    // out of that list is not added further down.
                    var clonedPointToolRanges = clonedMeasurementPointToolRanges.Where(x => x.MeasurementPoint == clonedMeasurementPoint).ToList();

                    // With neither range selected, every tool range of the point is removed;
                    // continue skips the per-position checks.
                    if (!clonedMeasurementPoint.ToolRangeSelected && !clonedMeasurementPoint.ToolSecondaryRangeSelected)
                    {
                        foreach (var clonedMeasurementPointToolRange in clonedPointToolRanges)
                        {
                            clonedMeasurementPointToolRanges.Remove(clonedMeasurementPointToolRange);
                        }

                        continue;
                    }

                    // Example: primary not selected but secondary selected removes only the
                    // point's Primary ranges and keeps its Secondary ones.
                    if (!clonedMeasurementPoint.ToolRangeSelected)
                    {
                        var clonedMeasurementPointToolRangesToRemove = clonedPointToolRanges.Where(x => x.MeasurementToolType == MeasurementToolType.Primary);

                        // The loop enumerates the separate clonedPointToolRanges copy, so removing
                        // from the staged list during it does not disturb the enumeration.
                        foreach (var clonedMeasurementPointToolRange in clonedMeasurementPointToolRangesToRemove)
                        {
                            clonedMeasurementPointToolRanges.Remove(clonedMeasurementPointToolRange);
                        }
                    }

                    if (!clonedMeasurementPoint.ToolSecondaryRangeSelected)
                    {
                        var clonedMeasurementPointToolRangesToRemove = clonedPointToolRanges.Where(x => x.MeasurementToolType == MeasurementToolType.Secondary);

                        foreach (var clonedMeasurementPointToolRange in clonedMeasurementPointToolRangesToRemove)
                        {
                            clonedMeasurementPointToolRanges.Remove(clonedMeasurementPointToolRange);
                        }
                    }
                }
            }

            // Objects already linked by reference are added across the repositories; keys and
            // foreign keys were zeroed so they are filled on save.
            _uow.MeasurementSetRepository.AddRange(clonedMeasurementSets);
            _uow.MeasurementFieldRepository.AddRange(clonedMeasurementFields);
            _uow.MeasurementPointRepository.AddRange(clonedMeasurementPoints);
            _uow.MeasurementPointToolRangeRepository.AddRange(clonedMeasurementPointToolRanges);
            _uow.MeasurementPointToleranceRepository.AddRange(clonedMeasurementPointTolerances);
            _uow.MeasurementConditionFactorRepository.AddRange(clonedMeasurementConditionFactors);
            _uow.MeasurementConditionRepository.AddRange(clonedMeasurementConditions);
            _uow.MeasurementBatchRepository.Add(clonedMeasurementBatch);
            _uow.MeasurementRepository.AddRange(clonedMeasurements);

            // The single save writes the deletion of the old as-left data and all new rows
            // together.
            await _uow.CompleteAsync(false);

            // Both events use the ServiceOrderItemId carried over from the source batch, since
            // only the ServiceOrderItem reference was cleared.
            await _mediator.Publish(new OrderItemResultsForceChangedEvent(clonedMeasurementBatch.ServiceOrderItemId));
            await _mediator.Publish(new ServicedEvent(clonedMeasurementBatch.ServiceOrderItemId));

            // Read after CompleteAsync; before the save this Id was still zero.
            return clonedMeasurementBatch.Id;
        }
    }
}
