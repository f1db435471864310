/*
 * Copies the measurement fulfilment data of source order items onto new service order items,
 * building entity graphs and collecting them in ResultEntities. All source views are supplied up
 * front. AcceptServiceOrderItems matches each destination item to a source view by asset id, then
 * copies tools, adds an environment condition, and walks batches, sets, fields, points and
 * tolerances. Tools are copied before batches so that _toolTuples can map source tool ids to the
 * new tool entities when points are copied. Bits in CopyOrderFlag decide whether completion data
 * and tool usage carry over.
 */
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Data.Views.Employees;
using Sydabex.Data.Views.Measurements;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Data.Views.Orders;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Services.Visitors.CopyFulfilmentVisitor
{
    /// <summary>
    /// Every call to AcceptServiceOrderItems appends to the same ResultEntities and _toolTuples, so
    /// the output reflects all calls made on an instance.
    /// </summary>
    internal class CopyFulfilmentVisitor
    {
        private readonly List<ServiceOrderItem> _serviceOrderItems;
        private readonly List<ServiceOrderItemFormView> _sourceOrderItemViews;
        private readonly List<MeasurementBatchFormView> _measurementBatches;
        private readonly List<MeasurementSetFormView> _measurementSets;
        private readonly List<MeasurementPointFormView> _measurementPoints;
        private readonly List<MeasurementFormView> _measurements;
        private readonly List<MeasurementFieldFormView> _measurementFields;
        private readonly List<MeasurementPointToleranceFormView> _tolerances;
        private readonly List<MeasurementToolFormView> _measurementTools;
        private readonly List<MeasurementCondition> _conditions;
        private readonly List<MeasurementConditionFactor> _factors;
        private readonly CopyOrderFlag _flags;
        private readonly EmployeeContextView _employeeContext;
        private readonly DateTime _createDateTime;

        /// <summary>
        /// This pairs each new tool entity with the id of the source tool it was mapped from.
        /// AcceptMeasurementTools fills it, and AcceptMeasurementPoints reads it. It stays empty
        /// when the CopyToolUsage flag is off.
        /// </summary>
        private readonly List<(MeasurementTool MeasurementTool, int MeasurementToolId)> _toolTuples = new List<(MeasurementTool MeasurementTool, int MeasurementToolId)>();

        /// <summary>
        /// This holds the output lists. New measurements are attached to their points' Measurements
        /// collections rather than added to a list here.
        /// </summary>
        public readonly FulfilmentFormItemsModel ResultEntities = new FulfilmentFormItemsModel();

        public CopyFulfilmentVisitor(List<ServiceOrderItem> serviceOrderItems, List<ServiceOrderItemFormView> sourceOrderItemViews, List<MeasurementBatchFormView> measurementBatches
            , List<MeasurementSetFormView> measurementSets, List<MeasurementPointFormView> measurementPoints, List<MeasurementFormView> measurements
            , List<MeasurementCondition> conditions, List<MeasurementConditionFactor> factors, List<MeasurementFieldFormView> measurementFields, List<MeasurementPointToleranceFormView> tolerances
            , List<MeasurementToolFormView> measurementTools, CopyOrderFlag flags, EmployeeContextView employeeContext, DateTime createDateTime) 
        {
            _serviceOrderItems = serviceOrderItems;
            _sourceOrderItemViews = sourceOrderItemViews;
            _measurementBatches = measurementBatches;
            _measurementSets = measurementSets;
            _measurementPoints = measurementPoints;
            _measurements = measurements;
            _measurementFields = measurementFields;
            _tolerances = tolerances;
            _measurementTools = measurementTools;
            _conditions = conditions;
            _factors = factors;
            _flags = flags;
            _employeeContext = employeeContext;
            _createDateTime = createDateTime;
        }

        public void AcceptServiceOrderItems()
        {
            foreach (var serviceOrderItem in _serviceOrderItems)
            {
                // The first source view with the same asset id wins. A destination item with no
                // matching source is skipped entirely. Each destination item is expected to carry
                // an AssetServiceRecord.
                var source = _sourceOrderItemViews.FirstOrDefault(item => item.AssetId == serviceOrderItem.AssetServiceRecord.AssetId);

                if (source == null) 
                    continue;

                AcceptServiceOrderItem(serviceOrderItem, source);
            }
        }

        private void AcceptServiceOrderItem(ServiceOrderItem serviceOrderItem, ServiceOrderItemFormView source)
        {
            // Completion data is copied only when the CopyCompletedWorks bit is set in the flags.
            if ((_flags & CopyOrderFlag.CopyCompletedWorks) != 0)
            {
                serviceOrderItem.CompletedById = source.CompletedById;
                serviceOrderItem.CompletedByName = source.CompletedByName;
            }

            // Tools must be copied before batches, because points resolve their tools through
            // _toolTuples. Reversing these calls would leave every copied point without a tool.
            AcceptMeasurementTools(serviceOrderItem, source.ServiceOrderItemId);

            AcceptSandboxCondition(serviceOrderItem);

            AcceptMeasurementBatches(serviceOrderItem, source.ServiceOrderItemId);
        }

        private void AcceptSandboxCondition(ServiceOrderItem serviceOrderItem)
        {
            // This combines the masks of every supplied measurement set, not only those belonging
            // to this item's source, skipping environment-less ones. As a result each destination
            // item gets a sandbox condition built from the same mask.
            var environmentMask = _measurementSets.Where(item => !EnvironmentUtils.IsEnvironmentLess(item.EnvironmentMask)).Select(item => item.EnvironmentMask).Combine();

            // When the combined mask is environment-less, no sandbox condition is created for the
            // item.
            if (EnvironmentUtils.IsEnvironmentLess(environmentMask)) 
                return;

            var environmentEntities = environmentMask.ToEnvironmentFactors();

            var sandboxCondition = MeasurementCondition.CreateForSandBox(serviceOrderItem.Id);
            // This makes one factor per environment factor decoded from the mask, each pointing
            // back to the new condition.
            sandboxCondition.MeasurementConditionFactors = environmentEntities.Select(factorId => MeasurementConditionFactor.Create(factorId, sandboxCondition)).ToList();

            ResultEntities.Conditions.Add(sandboxCondition);
            // The factors are listed both on the condition and in the flat Factors list.
            ResultEntities.Factors.AddRange(sandboxCondition.MeasurementConditionFactors);
        }

        private void AcceptMeasurementBatches(ServiceOrderItem destinationItem, int sourceItemId)
        {
            foreach (var batch in _measurementBatches.Where(item => item.ServiceOrderItemId == sourceItemId))
            {
                // The copy is linked to the new item through its navigation property. The source
                // id is still used below to find child sets.
                var destinationBatch = SydabexMapper.ToModel<MeasurementBatch>(batch);
                destinationBatch.ServiceOrderItem = destinationItem;

                ResultEntities.MeasurementBatches.Add(destinationBatch);

                AcceptMeasurementSets(destinationBatch, batch.MeasurementBatchId, destinationItem);
            }
        }

        private void AcceptMeasurementSets(MeasurementBatch destinationBatch, int sourceMeasurementBatchId, ServiceOrderItem destinationItem)
        {
            // Sets are matched to the source batch by id, and each copy is attached to the new
            // batch.
            foreach (var set in _measurementSets.Where(item => item.MeasurementBatchId == sourceMeasurementBatchId))
            {
                var destinationMeasurementSet = SydabexMapper.ToModel<MeasurementSet>(set);
                destinationMeasurementSet.MeasurementBatch = destinationBatch;

                ResultEntities.MeasurementSets.Add(destinationMeasurementSet);

                // Fields and points of the new set are found through the source set's id.
                AcceptMeasurementFields(destinationMeasurementSet, set.MeasurementSetId);
                AcceptMeasurementPoints(destinationMeasurementSet, set.MeasurementSetId, destinationItem);
            }
        }

        private void AcceptMeasurementTools(ServiceOrderItem serviceOrderItem, int sourceOrderItemId)
        {
            // Without CopyToolUsage no tools are copied, which leaves _toolTuples empty and every
            // copied point without a tool.
            if ((_flags & CopyOrderFlag.CopyToolUsage) == 0) 
                return;

            foreach (var tool in _measurementTools.Where(item => item.ServiceOrderItemId == sourceOrderItemId))
            {
                var destinationTool = SydabexMapper.ToModel<MeasurementTool>(tool);
                // Unlike the other copies, tools are linked through the item's Id value rather
                // than a navigation property.
                destinationTool.ServiceOrderItemId = serviceOrderItem.Id;

                ResultEntities.MeasurementTools.Add(destinationTool);

                _toolTuples.Add((destinationTool, tool.MeasurementToolId));
            }
        }

        private void AcceptMeasurementFields(MeasurementSet mSet, int sourceMeasurementSetId)
        {
            // Fields belonging to the source set are mapped one by one and attached to the new
            // set.
            foreach (var sourceField in _measurementFields.Where(item => item.MeasurementSetId == sourceMeasurementSetId))
            {
                var destinationField = SydabexMapper.ToModel<MeasurementField>(sourceField);
                destinationField.MeasurementSet = mSet;

                ResultEntities.MeasurementFields.Add(destinationField);
            }
        }

        private void AcceptMeasurementPoints(MeasurementSet mSet, int sourceMeasurementSetId, ServiceOrderItem destinationItem)
        {
            var measurements = _measurementPoints.Where(item => item.MeasurementSetId == sourceMeasurementSetId);

            // This creates one condition per copied set from that set's environment mask. Create
            // can return null, and in that case nothing is recorded and the point's measurements
            // get a null condition.
            var destinationCondition = MeasurementCondition.Create(destinationItem.Id, mSet.EnvironmentMask);

            if (destinationCondition != null)
            {
                ResultEntities.Conditions.Add(destinationCondition);
                ResultEntities.Factors.AddRange(destinationCondition.MeasurementConditionFactors);
            }

            foreach (var measurementPointView in measurements)
            {
                var measurementPoint = SydabexMapper.ToModel<MeasurementPoint>(measurementPointView);
                measurementPoint.MeasurementSet = mSet;

                // Measurements are created fresh rather than copied from the source. They are
                // stamped with the current employee and _createDateTime, and their number is
                // driven by the source point's ChannelCount.
                measurementPoint.Measurements = Sydabex.Entities.Measurements.Measurement.CreateMeasurements(_employeeContext.Id, _employeeContext.FullName, _createDateTime
                    , destinationItem.Id, measurementPointView.ChannelCount);

                // With CopyToolUsage off this is null, so both tool references below stay null.
                var measurementToolView = (_flags & CopyOrderFlag.CopyToolUsage) == 0 ? null : _measurementPoints.FirstOrDefault(item => item.MeasurementPointId == measurementPointView.MeasurementPointId);

                // A source tool id missing from _toolTuples yields the default tuple, whose
                // MeasurementTool is null. Because _toolTuples spans all items processed so far,
                // matches from earlier items are also visible.
                var destinationTool = measurementToolView?.MeasurementToolId == null
                    ? null
                    : _toolTuples.FirstOrDefault(item => item.MeasurementToolId == measurementToolView.MeasurementToolId.Value).MeasurementTool;

                var destinationAdditionalTool = measurementToolView?.MeasurementAdditionalToolId == null
                    ? null
                    : _toolTuples.FirstOrDefault(item => item.MeasurementToolId == measurementToolView.MeasurementAdditionalToolId.Value).MeasurementTool;

                measurementPoint.MeasurementTool = destinationTool;
                measurementPoint.MeasurementAdditionalTool = destinationAdditionalTool;

                // Each new measurement is tied to the set's condition, its point and the batch
                // that owns the set.
                foreach (var measurement in measurementPoint.Measurements)
                {
                    measurement.MeasurementCondition = destinationCondition;
                    measurement.MeasurementPoint = measurementPoint;
                    measurement.MeasurementBatch = mSet.MeasurementBatch;
                }

                AcceptMeasurementPointTolerances(measurementPoint, measurementPointView.MeasurementPointId);

                ResultEntities.MeasurementPoints.Add(measurementPoint);
            }
        }

        private void AcceptMeasurementPointTolerances(MeasurementPoint mPoint, int sourceMeasurementPointId)
        {
            // Tolerances are found by the source point id and attached to the new point.
            var tolerances = _tolerances.Where(item => item.MeasurementPointId == sourceMeasurementPointId).ToArray();

            foreach (var tolerance in tolerances)
            {
                var destinationTolerance = SydabexMapper.ToModel<MeasurementPointTolerance>(tolerance);
                destinationTolerance.MeasurementPoint = mPoint;

                ResultEntities.MeasurementPointTolerances.Add(destinationTolerance);
            }
        }
    }

    /// <summary>
    /// This collects the newly created entities grouped by type, with every list starting empty so
    /// callers can read them after an empty run.
    /// </summary>
    internal class FulfilmentFormItemsModel
    {
        public List<MeasurementBatch> MeasurementBatches = new List<MeasurementBatch>();
        public List<MeasurementSet> MeasurementSets = new List<MeasurementSet>();
        public List<MeasurementPoint> MeasurementPoints = new List<MeasurementPoint>();
        public List<Entities.Measurements.Measurement> Measurements = new List<Entities.Measurements.Measurement>();
        public List<MeasurementField> MeasurementFields = new List<MeasurementField>();
        public List<MeasurementPointTolerance> MeasurementPointTolerances = new List<MeasurementPointTolerance>();
        public List<MeasurementTool> MeasurementTools = new List<MeasurementTool>();
        public List<MeasurementCondition> Conditions = new List<MeasurementCondition>();
        public List<MeasurementConditionFactor> Factors = new List<MeasurementConditionFactor>();
    }
}
