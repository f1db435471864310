/*
 * Builds the measurement points of a measurement set, along with their measurements, a measurement
 * condition, tolerances and fields. One path takes prepared point views grouped by set
 * configuration. It orders them by nominal value, copies view data onto new points, and registers
 * points, measurements and fields with the unit of work. The other path generates a fixed number
 * of points straight from a set configuration and links entities by navigation property. It
 * returns them without registering anything, and when hysteresis is on it appends a linked copy of
 * each point.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Resources;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Core.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Measurements.MeasurementForm;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementInitService : IMeasurementInitService
    {
        /// <summary>
        /// Turns the view pairs into new points, one per view, and registers points, measurements
        /// and fields with the unit of work as a side effect; the returned list holds every point
        /// across all sets.
        /// </summary>
        private List<MeasurementPoint> CreateMeasurementPoints(
            MeasurementBatch measurementBatch,
            int createdById,
            string createdBy,
            DateTime createdOn,
            int serviceOrderItemId,
            int? mSetDefaultParameterId,
            int mSetId,
            EnvironmentMask environmentMask,
            MeasurementCondition sandboxCondition,
            List<(MeasurementSetConfiguration, MeasurementPointView)> measurementSetPointViews)
        {
            // Create may return null; only a non-null condition is added to the repository, but
            // every measurement below gets this value either way.
            var condition = MeasurementCondition.Create(serviceOrderItemId, environmentMask);
            if (condition is not null)
            {
                _uow.MeasurementConditionRepository.Add(condition);
                // Copies the sandbox condition's values onto the newly registered condition.
                condition.UpdateFromSandbox(sandboxCondition);
            }

            var measurements = new List<Measurement>();
            var measurementPoints = new List<MeasurementPoint>();
            
            // Grouping uses the configuration's equality; groups come out in order of first
            // appearance and keep the input order of their views.
            foreach (var measurementSet in measurementSetPointViews.GroupBy(item => item.Item1)
                .Select(item => new {
                    item.Key,
                    MeasurementPointViews = item.Select(a => a.Item2)
                }))
            {
                // Restarts for each set, so points of two different sets both begin at display
                // order zero.
                int displayOrder = 0;
                IEnumerable<MeasurementPointView> measurementPointViews;
                // Sorts by Nominal, for example nominals 10, 5, 20 give 5, 10, 20 (orders 0, 1, 2)
                // for Ascending or Anticlockwise and 20, 10, 5 for Descending or Clockwise; any
                // other value keeps the input order.
                switch (measurementSet.Key.MeasurementPointOrder)
                {
                    case MeasurementPointOrder.Ascending:
                    case MeasurementPointOrder.Anticlockwise:
                    {
                        measurementPointViews = measurementSet.MeasurementPointViews.OrderBy(item => item.Nominal);
                        break;
                    }
                    case MeasurementPointOrder.Descending:
                    case MeasurementPointOrder.Clockwise:
                    {
                        measurementPointViews = measurementSet.MeasurementPointViews.OrderByDescending(item => item.Nominal);
                        break;
                    }
                    default:
                    {
                        measurementPointViews = measurementSet.MeasurementPointViews;
                        break;
                    }
                }

                foreach (var item in measurementPointViews)
                {
                    // The order is written back onto the view itself, so the caller's view objects
                    // are changed too.
                    item.DisplayOrder = displayOrder++;
                    // A non-null set default parameter overrides every view's own ParameterId.
                    var measurementPoint = new MeasurementPoint
                    {
                        MeasurementSetId = mSetId,
                        ParameterId = mSetDefaultParameterId ?? item.ParameterId,
                        Readings = item.Readings,
                        SpecificationName = item.SpecificationName,
                        ChannelCount = item.ChannelCount,
                        ChannelsType = item.ChannelsType,
                        Measurements = MeasurementCommon.Domain.Models.Measurements.Measurement.CreateMeasurements(
                            createdById,
                            createdBy,
                            createdOn,
                            serviceOrderItemId,
                            item.ChannelCount),
                        DisplayOrder = item.DisplayOrder,
                        Tolerance = Tolerance.CreateDefault(),
                        ToolRangeSelected = item.ToolRangeSelected,
                        IsToolRangesAvailable = item.IsToolRangesAvailable,
                        ToolSecondaryRangeSelected = item.ToolSecondaryRangeSelected,
                        IsSecondaryToolRangesAvailable = item.IsSecondaryToolRangesAvailable,
                        AssetRangeId = item.AssetRangeId,
                        MeasurementToolId = item.MeasurementToolId,
                        MeasurementAdditionalToolId = item.MeasurementAdditionalToolId
                    };
                    // Runs after the initializer, so any property it assigns from the view
                    // replaces the value set above.
                    measurementPoint.ApplyChanges(item);
                    measurementPoints.Add(measurementPoint);
                    foreach (var mEntity in measurementPoint.Measurements)
                    {
                        // Links by ids, reading measurementPoint.Id and measurementBatch.Id as
                        // they stand at this moment.
                        mEntity.MeasurementCondition = condition;
                        mEntity.MeasurementPointId = measurementPoint.Id;
                        mEntity.MeasurementBatchId = measurementBatch.Id;
                    }
                    // Collected so all measurements are registered in one call after the loops.
                    measurements.AddRange(measurementPoint.Measurements);
                    // With null or empty tolerance views the point keeps whatever
                    // MeasurementPointTolerances it already has.
                    if (item.MeasurementPointToleranceViews is not null
                        && item.MeasurementPointToleranceViews.Any())
                    {
                        measurementPoint.MeasurementPointTolerances = 
                            CreateMeasurementPointTolerances(item.MeasurementPointToleranceViews, measurementPoint);
                    }
                    // Fields come from the set configuration for each point, and their
                    // MeasurementSetId is overwritten with mSetId.
                    var measurementFields = measurementSet.Key.CreateAtEachPointMeasurementFields(measurementPoint);
                    foreach (var f in measurementFields)
                        f.MeasurementSetId = mSetId;
                    
                    // Fields are registered per point, while points and measurements wait until
                    // every set is processed.
                    _uow.MeasurementFieldRepository.AddRange(measurementFields);
                }
            }

            _uow.MeasurementPointRepository.AddRange(measurementPoints);
            _uow.MeasurementRepository.AddRange(measurements);
            
            return measurementPoints;
        }

        /// <summary>
        /// Generates totalPoints points from the configuration alone, without touching the unit of
        /// work; zero or a negative count yields an empty list when hysteresis is off.
        /// </summary>
        private static List<MeasurementPoint> CreateMeasurementPoints(
            MeasurementBatch measurementBatch,
            int createdById, 
            string createdBy,
            DateTime createdOn,
            int serviceOrderItemId,
            int channelCount, 
            int totalPoints,
            MeasurementSetConfiguration measurementConfiguration)
        {
            var defaultParameterId = measurementConfiguration.DefaultParameterId;
            var readings = measurementConfiguration.GetReadings(measurementBatch.BatchType);
            // Parsed names are assigned by position to the points created below.
            var names = measurementConfiguration.MeasurementPointsNames.ParseMeasurementPointsNames();
            var channelLogic = measurementConfiguration.GetChannelLogic(measurementBatch.BatchType);
            // This condition is neither registered nor checked for null; every point and
            // hysteresis copy below shares the same instance.
            var condition = MeasurementCondition.Create(
                serviceOrderItemId,
                measurementConfiguration.EnvironmentMask);
            var measurementPoints = new List<MeasurementPoint>();

            for (var pointCount = 0; pointCount < totalPoints; pointCount++)
            {
                // Missing names become empty, for example 2 names and 4 points leave points 2 and
                // 3 unnamed.
                var specificationName = pointCount < names.Count ? names[pointCount] : string.Empty;
                var measurementPoint = new MeasurementPoint
                {
                    Readings = readings,
                    ChannelsType = channelLogic,
                    DisplayOrder = pointCount,
                    ParameterId = defaultParameterId,
                    SpecificationName = specificationName,
                    ChannelCount = channelCount,
                    Measurements = MeasurementCommon.Domain.Models.Measurements.Measurement.CreateMeasurements(
                        createdById,
                        createdBy,
                        createdOn,
                        serviceOrderItemId,
                        channelCount),
                    Tolerance = Tolerance.CreateDefault(),
                    ToolTolerance = Tolerance.CreateDefault(),
                    HysteresisPoint = MeasurementUtil.CreateHysteresisPoint(
                        measurementConfiguration.RepeatMeasurementAndCalculateHysteresis,
                        false,
                        pointCount,
                        measurementConfiguration.MeasurementPointOrder)
                };

                // Links by navigation property rather than by id, so the relations hold before any
                // ids exist.
                foreach (var measurement in measurementPoint.Measurements)
                {
                    measurement.MeasurementCondition = condition;
                    measurement.MeasurementPoint = measurementPoint;
                    measurement.MeasurementBatch = measurementBatch;
                }

                measurementPoints.Add(measurementPoint);
            }

            // With hysteresis the list is reordered, renumbered and then extended with one copy
            // per point.
            if (measurementConfiguration.RepeatMeasurementAndCalculateHysteresis)
            {
                // After reordering, display orders are renumbered from zero to match the new
                // sequence.
                measurementPoints =
                    measurementPoints.OrderByHysteresisFirst(measurementConfiguration.MeasurementPointOrder).ToList();
                var displayOrder = 0;
                foreach (var item in measurementPoints)
                {
                    item.DisplayOrder = displayOrder++;
                }

                // Materialised with ToList so that appending copies to measurementPoints inside
                // the loop does not change the sequence being enumerated.
                var hysteresisMeasurementPoints =
                    measurementPoints.OrderByHysteresisSecond(measurementConfiguration.MeasurementPointOrder).ToList();
                var totalPointsWithHysteresis = totalPoints;
                foreach (var pItem in hysteresisMeasurementPoints)
                {
                    // Each copy points back to its source through LinkedMeasurementPoint and takes
                    // its hysteresis data from the source's renumbered display order.
                    var hysteresisMeasurementPoint = pItem.CloneProperties(true);
                    hysteresisMeasurementPoint.LinkedMeasurementPoint = pItem;
                    hysteresisMeasurementPoint.HysteresisPoint = MeasurementUtil.CreateHysteresisPoint(
                        measurementConfiguration.RepeatMeasurementAndCalculateHysteresis,
                        true,
                        pItem.DisplayOrder,
                        measurementConfiguration.MeasurementPointOrder);
                    // Copies are numbered after the originals, for example 3 points give originals
                    // 0 to 2 and copies 3 to 5, six entries in all.
                    hysteresisMeasurementPoint.DisplayOrder = totalPointsWithHysteresis++;
                    // Measurements are cloned as well, so a copy never shares measurement objects
                    // with its source, and they are relinked to the copy below.
                    hysteresisMeasurementPoint.Measurements = pItem.Measurements.Select(item => item.CloneProperties(true)).ToList();
                    foreach (var item in hysteresisMeasurementPoint.Measurements)
                    {
                        item.MeasurementCondition = condition;
                        item.MeasurementPoint = hysteresisMeasurementPoint;
                        item.MeasurementBatch = measurementBatch;
                    }
                    measurementPoints.Add(hysteresisMeasurementPoint);
                }
            }

            return measurementPoints;
        }

        /// <summary>
        /// Maps each tolerance view, in list order, to one tolerance row tied to the point's
        /// current Id, combining the tolerance range and precision with the raw values and formulas
        /// from the view.
        /// </summary>
        private static List<MeasurementPointTolerance> CreateMeasurementPointTolerances(
            List<MeasurementPointToleranceView> measurementPointToleranceViews, 
            MeasurementPoint measurementPoint)
        {
            var measurementPointTolerances = new List<MeasurementPointTolerance>();
            foreach (var measurementPointToleranceView in measurementPointToleranceViews)
            {
                var tolerance = Tolerance.Create(
                    measurementPointToleranceView.ToleranceMinimum,
                    measurementPointToleranceView.ToleranceMaximum,
                    measurementPointToleranceView.Precision,
                    measurementPointToleranceView.ResolutionCount);
    
                measurementPointTolerances.Add(MeasurementPointTolerance.Create(
                    measurementPointToleranceView.AccuracyClass,
                    measurementPointToleranceView.EvaluationOrder, 
                    measurementPoint.Id, 
                    tolerance,
                    measurementPointToleranceView.PrecisionFormula,
                    measurementPointToleranceView.ToleranceMinimumRaw,
                    measurementPointToleranceView.ToleranceMinimumFormula,
                    measurementPointToleranceView.ToleranceMaximumRaw,
                    measurementPointToleranceView.ToleranceMaximumFormula));
            }
            return measurementPointTolerances;
        }
    }
}
