/*
 * Coordinates the write side of measurement work for service order items. It covers reading entry
 * and calculation, tool and tool range assignment, environment conditions, not-taken and pass/fail
 * overrides, and deletion of batches, sets, points and reference standards. Each public command
 * hands the data change to a specialised service or the unit of work, then works upward through
 * the hierarchy: measurements are recalculated by point, the batch result is updated, and an
 * OrderItemRelatedResultsChangedEvent is published for the service order item. The private
 * Recalculate helpers form that chain, ending in RecalculateBatchAndRelatedAsync, so a batch
 * result is only refreshed after its measurements. Readings are stored as text through an
 * IReadingEntryLogic built for each measurement form, with the form's reading conversion rule
 * evaluated for every entry.
 */
using AutoMapper;
using MediatR;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Measurements.ReadingEntryLogics;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.CalculationRounding.RoundingTypeParameters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Builders;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.ExpressionInterpreters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Data.Views.ToolRange;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Communications.Events;
using MeasurementCommon.Service.Communications.Events.Measurements;
using MeasurementCommon.Service.Communications.Events.MeasurementTools;
using MeasurementCommon.Service.Communications.Events.ServiceOrders;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Descriptors.MeasurementForm;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Extensions.AuxiliaryTool;
using MeasurementCommon.Service.Extensions.MeasurementTool;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Services.Orders.Interfaces;
using MeasurementCommon.Service.Services.Tools.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Specifications.Measurements;
using MeasurementCommon.Storage.Specifications.MeasurementTools;
using MeasurementCommon.Resources;
using MeasurementCommon.Storage.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementCommandService : IMeasurementCommandService
    {
        /// <summary>
        /// Unit of work exposing the repositories; edits made directly on tracked entities are
        /// written only when CompleteAsync is called, which is why the unassign, retake and
        /// not-taken methods call it before they read further data or publish events.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        /// <summary>
        /// Publishes notifications such as ServicedEvent, ReadingEntryEvent and
        /// OrderItemRelatedResultsChangedEvent after the data change has been made; what they
        /// trigger is handled outside this class.
        /// </summary>
        private readonly IMediator _mediator;
        private readonly IMeasurementService _measurementService;
        private readonly IMeasurementConditionService _measurementConditionService;
        private readonly IMeasurementBatchService _measurementBatchService;
        private readonly IMeasurementPointService _measurementPointService;
        private readonly IMeasurementPointToleranceService _measurementPointToleranceService;
        private readonly IMeasurementPointToolRangeService _measurementPointToolRangeService;
        private readonly IMeasurementFieldService _measurementFieldService;
        private readonly IMeasurementSetService _measurementSetService;
        private readonly IServiceOrderItemService _serviceOrderItemService;
        private readonly IMeasurementToolService _measurementToolService;
        private readonly IMeasurementInitService _measurementInitService;
        private readonly IEmployeeToolSelectionService _employeeToolSelectionService;
        private readonly IMapper _mapper;
        /// <summary>
        /// Per-request context: Company.Id scopes the delete and validation queries,
        /// Company.UseNewToolSelectionRule chooses how tools are preselected, Employee stamps reset
        /// measurements, and ClientLocalTime is used for resets and acclimation checks.
        /// </summary>
        private readonly IMeasurementContext _measurementContext;

        /// <summary>
        /// Every collaborator arrives by injection and is only stored; the class keeps no other
        /// state between calls, so each method's result depends on its arguments, the context and
        /// the stored data.
        /// </summary>
        public MeasurementCommandService(IMeasurementUnitOfWork uow,
            IMediator mediator,
            IMeasurementSetService measurementSetService,
            IMeasurementPointService measurementPointService,
            IMeasurementConditionService measurementConditionService,
            IMeasurementService measurementService,
            IMeasurementInitService measurementInitService,
            IMeasurementBatchService measurementBatchService,
            IMeasurementToolService measurementToolService,
            IEmployeeToolSelectionService employeeToolSelectionService,
            IServiceOrderItemService serviceOrderItemService,
            IMeasurementPointToleranceService measurementPointToleranceService,
            IMapper mapper,
            IMeasurementContext measurementContext,
            IMeasurementPointToolRangeService measurementPointToolRangeService,
            IMeasurementFieldService measurementFieldService)
        {
            _uow = uow;
            _measurementSetService = measurementSetService;
            _mediator = mediator;
            _measurementInitService = measurementInitService;
            _measurementPointService = measurementPointService;
            _measurementToolService = measurementToolService;
            _measurementBatchService = measurementBatchService;
            _measurementConditionService = measurementConditionService;
            _measurementService = measurementService;
            _serviceOrderItemService = serviceOrderItemService;
            _employeeToolSelectionService = employeeToolSelectionService;
            _measurementPointToleranceService = measurementPointToleranceService;
            _mapper = mapper;
            _measurementContext = measurementContext;
            _measurementPointToolRangeService = measurementPointToolRangeService;
            _measurementFieldService = measurementFieldService;
        }

        /// <summary>
        /// Refreshes the measurement fields of every point in the batch first, then reruns each of
        /// those measurements through reading serialization and recalculation, so the uncertainty
        /// is computed from the fresh field values. The batch result and the order item event
        /// follow through the shared recalculation chain.
        /// </summary>
        public async Task CalculateUncertaintyAsync(int measurementBatchId)
        {
            int[] measurementPointIds = await _uow.MeasurementPointRepository.GetMeasurementPointIdsByBatchAsync(measurementBatchId);
            // A batch without points stops here, before the field recalculation and before the
            // service order item lookup, so no result events are published for it.
            if (!measurementPointIds.IsAny()) return;

            await _measurementFieldService.RecalculateMeasurementFieldsAsync(measurementBatchId, measurementPointIds);
            int serviceOrderItemId = await _uow.MeasurementBatchRepository.GetServiceOrderItemIdAsync(measurementBatchId);
            await RecalculateMeasurementsAndRelatedByPointsAsync(measurementPointIds, measurementBatchId, serviceOrderItemId);
        }

        /// <summary>
        /// Decides whether a reading sent for one measurement matches the secured value issued for
        /// it. The secured value holds a value part and a checksum, split out by
        /// MeasurementSecurityUtil; the reading picked from values must equal the value part, and
        /// the checksum must then verify for that reading and the measurement's tool ids. When
        /// neither tool requires security verification and manual entry is allowed, the reading is
        /// accepted without looking at the secured value.
        /// </summary>
        public async Task<bool> VerifyMeasurementValueChecksumAsync(int measurementId, string[] values, int reading, string securedValue, bool hasOverrideData)
        {
            (int? primaryToolId, int? secondaryToolId) = await _uow.MeasurementToolRepository.GetToolIdsViewByMeasurementAsync(measurementId);

            // A prohibition on manual entry forces verification even when no tool asks for it:
            // with no tools and entry prohibited, the early acceptance below is skipped and the
            // secured value must be present and verify.
            bool isManualEntryProhibited = await _uow.MeasurementRepository.IsManualEntryProhibitedAsync(measurementId);

            // With no tool on the measurement and manual entry allowed, there is nothing to verify
            // against, so the reading is accepted.
            if (primaryToolId == null && secondaryToolId == null && !isManualEntryProhibited)
            {
                return true;
            }

            // Both flags start false, so a missing tool counts as a tool that needs no
            // verification.
            bool isPrimaryToolVerificationRequired = false;
            bool isSecondaryToolVerificationRequired = false;

            if (primaryToolId != null)
            {
                isPrimaryToolVerificationRequired = await _uow.ToolRepository.IsToolRequiredSecurityVerificationAsync((int)primaryToolId);
            }

            if (secondaryToolId != null)
            {
                isSecondaryToolVerificationRequired = await _uow.ToolRepository.IsToolRequiredSecurityVerificationAsync((int)secondaryToolId);
            }

            // Example: a primary tool without the verification requirement, no secondary tool and
            // manual entry allowed returns true here; if either tool needs verification, or manual
            // entry is prohibited, the secured value is checked below.
            if (!isPrimaryToolVerificationRequired && !isSecondaryToolVerificationRequired && !isManualEntryProhibited) { return true; }

            // A blank secured value is only let through when override data is present; otherwise
            // the reading is rejected without any comparison.
            if (string.IsNullOrWhiteSpace(securedValue) && !hasOverrideData)
            {
                return false;
            }

            // Takes the entry at position reading from values in its unexpanded form, which is the
            // text compared with the secured value's value part.
            string readValue = MeasurementValueUtil.GetValue(values, reading, returnExpandedValue: false);
            string securedValueValue = MeasurementSecurityUtil.GetValue(securedValue);
            string securedValueChecksum = MeasurementSecurityUtil.GetChecksum(securedValue);

            // With override data, a secured value that yields no checksum is accepted before the
            // value comparison, so here the reading need not match the value part.
            if (securedValueChecksum == null && hasOverrideData)
            {
                return true;
            }

            // A value mismatch fails at once; the checksum is only computed for a reading that
            // already equals the secured value.
            if (readValue != securedValueValue)
            {
                return false;
            }

            // The checksum check receives the reading together with both tool ids, either of which
            // may be null at this point.
            return MeasurementSecurityUtil.VerifyChecksum(readValue, securedValueChecksum, primaryToolId, secondaryToolId);
        }

        /// <summary>
        /// Chooses where the batch's specification comes from: StandardId applies a standard by
        /// identificatorId, MeasurementBatchId copies it from the earlier batch with that id. Any
        /// other enum value throws InvalidEnumArgumentException carrying the value's name, before
        /// any service is called.
        /// </summary>
        public async Task<SelectSpecificationResult> ApplySelectedSpecificationAsync(SelectSpecificationType specificationType, int identificatorId, int measurementBatchId)
        {
            return specificationType switch
            {
                SelectSpecificationType.StandardId => await _measurementInitService.ApplyStandardAsync(identificatorId, measurementBatchId),
                SelectSpecificationType.MeasurementBatchId => await _measurementInitService.ApplyPrevMeasurementBatchAsync(identificatorId, measurementBatchId),
                _ => throw new InvalidEnumArgumentException(specificationType.ToString()),
            };
        }

        /// <summary>
        /// The delete view is read before deleting because the order item id, order id and batch
        /// type are still needed for the event once the batch rows are gone. An unknown batch id
        /// returns without deleting or publishing. Only the order item's results are refreshed
        /// afterwards, since there is no batch left to recalculate.
        /// </summary>
        public async Task DeleteMeasurementBatchAndRelatedAsync(int measurementBatchId, string technicianComments = null)
        {
            DeleteBatchView measurementBatchView = await _uow.MeasurementBatchRepository.GetDeleteBatchViewAsync(measurementBatchId);
            if (measurementBatchView == null) return;

            await _measurementInitService.DeleteMeasurementBatchesAndRelatedAsync(new[] { measurementBatchId });
            await RecalculateItemAndRelatedAsync(measurementBatchView.ServiceOrderItemId);
            // The technician comments travel only on this single-batch path; the plural delete
            // publishes the same event without them.
            await _mediator.Publish(new BatchDeletedEvent(measurementBatchView.ServiceOrderItemId, measurementBatchView.ServiceOrderId, measurementBatchView.BatchType, technicianComments));
        }

        /// <summary>
        /// Deletes all given batches in one call, then refreshes the order item and publishes
        /// BatchDeletedEvent once per found batch view. Two batches on the same item therefore
        /// refresh that item and raise the event twice. If no view is found, nothing is deleted;
        /// otherwise the delete call receives the ids as given.
        /// </summary>
        public async Task DeleteMeasurementBatchesAndRelatedAsync(int[] measurementBatchIds)
        {
            List<DeleteBatchView> measurementBatchViews = await _uow.MeasurementBatchRepository.GetDeleteBatchViewsAsync(measurementBatchIds);
            if (!measurementBatchViews.IsAny()) return;

            await _measurementInitService.DeleteMeasurementBatchesAndRelatedAsync(measurementBatchIds);

            foreach (DeleteBatchView measurementBatchView in measurementBatchViews)
            {
                await RecalculateItemAndRelatedAsync(measurementBatchView.ServiceOrderItemId);
                await _mediator.Publish(new BatchDeletedEvent(measurementBatchView.ServiceOrderItemId, measurementBatchView.ServiceOrderId, measurementBatchView.BatchType));
            }
        }

        /// <summary>
        /// Views are read only for sets of the current company, so ids outside it produce no view
        /// and are not deleted. Sets are grouped by batch so each batch gets one delete call and
        /// one result recalculation: sets 1 and 2 in batch 10 with set 3 in batch 11 give two
        /// calls, one with [1, 2] and one with [3]. Tools and conditions are cleaned up once at the
        /// end for every affected order item.
        /// </summary>
        public async Task DeleteMeasurementSetAndRelatedAsync(int[] measurementSetIds)
        {
            int companyId = _measurementContext.Company.Id;
            List<DeleteMeasurementSetView> views = await _uow.MeasurementSetRepository.GetDeleteMeasurementSetViewsAsync(measurementSetIds, companyId);

            foreach (var group in views.GroupBy(item => item.MeasurementBatchId))
            {
                DeleteMeasurementSetView first = group.First();
                // Distinct keeps a set that appears in several view rows from being passed twice
                // in the same delete call.
                await _measurementInitService.DeleteMeasurementSetsAndRelatedAsync(first.MeasurementBatchId, group.Select(item => item.MeasurementSetId).Distinct().ToArray());
                await RecalculateBatchAndRelatedAsync(first.MeasurementBatchId, first.ServiceOrderItemId);
            }

            // Collected from all views, so an item with sets in several batches is cleaned up only
            // once, after every batch's deletion and recalculation.
            int[] serviceOrderItemIds = views.Select(item => item.ServiceOrderItemId).Distinct().ToArray();
            await _measurementInitService.CleanUpToolsAndConditionsAsync(serviceOrderItemIds);
        }

        /// <summary>
        /// Mirrors the set deletion for points: views are limited to the current company, grouped
        /// by batch for one delete and one recalculation per batch, and followed by a single tools
        /// and conditions cleanup for all affected order items.
        /// </summary>
        public async Task DeleteMeasurementPointAndRelatedAsync(int[] measurementPointIds)
        {
            int companyId = _measurementContext.Company.Id;
            List<DeleteMeasurementPointView> views = await _uow.MeasurementPointRepository.GetDeleteMeasurementPointViewAsync(measurementPointIds, companyId);

            foreach (var group in views.GroupBy(item => item.MeasurementBatchId))
            {
                DeleteMeasurementPointView first = group.First();
                // Distinct removes point ids repeated across view rows of the same batch before
                // the delete call.
                await _measurementInitService.DeleteMeasurementPointsAndRelatedAsync(first.MeasurementBatchId, group.Select(item => item.MeasurementPointId).Distinct().ToArray());
                await RecalculateBatchAndRelatedAsync(first.MeasurementBatchId, first.ServiceOrderItemId);
            }

            // Computed after the loop so the cleanup sees every point deletion of every batch
            // already done.
            int[] serviceOrderItemIds = views.Select(item => item.ServiceOrderItemId).Distinct().ToArray();
            await _measurementInitService.CleanUpToolsAndConditionsAsync(serviceOrderItemIds);
        }

        /// <summary>
        /// Pure pass-through: unlike the point and set deletions, nothing is recalculated and no
        /// event is published here.
        /// </summary>
        public async Task DeleteMeasurementPointTolerancesAsync(int[] measurementPointTolerancesIds)
        {
            await _measurementPointToleranceService.DeleteMeasurementPointTolerancesAsync(measurementPointTolerancesIds);
        }

        /// <summary>
        /// Pure pass-through to the tool range service; no test accuracy ratio or measurement
        /// recalculation follows, unlike ApplyToolRangeToMeasurementPointsAsync.
        /// </summary>
        public async Task DeleteMeasurementPointToolRangesAsync(int[] measurementPointToolRangeIds)
        {
            await _measurementPointToolRangeService.DeleteMeasurementPointToolRangesAsync(measurementPointToolRangeIds);
        }

        /// <summary>
        /// Stores the lock flag first, then the uncertainty calculation parameters when any are
        /// given, then recalculates the edited measurement with the displayed uncertainty and the
        /// chosen budget. When a budget is chosen, the other measurements of the same set and
        /// parameter that still lack an uncertainty are given that budget and recalculated;
        /// otherwise only the batch result and item event follow.
        /// </summary>
        public async Task UpdateUncertaintiesAsync(bool lockUncertaintyBudget, int measurementId, int? uncertaintyBudgetId, string displayUncertainty, List<UncertaintyCalculationParameterView> parameters)
        {
            await _measurementService.UpdateLockUncertaintyBudgetAsync(lockUncertaintyBudget, measurementId);

            // A null or empty parameter list leaves the stored parameters untouched rather than
            // clearing them.
            if (parameters is not null && parameters.Any())
            {
                await _measurementPointService.UpdateMuParametersAsync(parameters, measurementId);
            }

            int[] measurementIdsWithoutUncertainty = Array.Empty<int>();
            var uncertaintyModel = new UncertaintyModel(displayUncertainty);

            // The budget id is written onto the loaded form object before recalculating, so the
            // calculation uses the new budget even though the form came from stored data.
            MeasurementFormInfo measurementForm = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByMeasurementAsync(measurementId);
            measurementForm.UncertaintyBudgetId = uncertaintyBudgetId;
            await _measurementService.RecalculateMeasurementAsync(measurementForm, measurementId, uncertaintyModel);

            if (uncertaintyBudgetId != null)
            {
                // The lookup is limited to the measurement set and parameter of the edited
                // measurement.
                measurementIdsWithoutUncertainty = await _uow.MeasurementRepository.GetMeasurementIdsWithoutUncertaintyAsync(measurementForm.MeasurementSetId, measurementForm.ParameterId);
            }

            // The array stays empty when no budget was chosen, so that case always takes the
            // batch-only branch below.
            if (measurementIdsWithoutUncertainty.Any())
            {
                await _measurementService.UpdateUncertaintyBudgetByMeasurementsAsync(measurementIdsWithoutUncertainty, uncertaintyBudgetId);
                // These measurements are recalculated without an UncertaintyModel, unlike the
                // edited one, and the batch result is refreshed at the end of that chain.
                await RecalculateMeasurementsAndRelatedAsync(measurementIdsWithoutUncertainty, measurementForm.MeasurementBatchId, measurementForm.ServiceOrderItemId);
            }
            else
            {
                await RecalculateBatchAndRelatedAsync(measurementForm.MeasurementBatchId, measurementForm.ServiceOrderItemId);
            }
        }

        /// <summary>
        /// Applies an edited form to a batch in a fixed order: standard, existing points,
        /// measurement extension, deletion of sets and points missing from the descriptor, creation
        /// of new points, range preselection for both tool types, test accuracy ratios, decimal
        /// places, full recalculation and finally tool and condition cleanup for the order item.
        /// </summary>
        public async Task ChangeMeasurementFormAsync(UpsertMeasurementPointDescriptor descriptor)
        {
            await _measurementBatchService.UpdateStandardAsync(
                descriptor.MeasurementBatchId,
                descriptor.StandardId,
                descriptor.StandardTitle,
                descriptor.StandardSubtitle,
                descriptor.StandardGroup);

            await _measurementPointService.UpdateMeasurementPointsAsync(descriptor.MeasurementBatchId, descriptor.MeasurementPoints, descriptor.MeasurementSets.ToList());
            await _measurementService.ExtendMeasurementsAsync(descriptor.ServiceOrderItemId, descriptor.MeasurementBatchId);

            // Sets stored for the batch but absent from the descriptor are deleted: a batch with
            // sets 1, 2 and 3 and a descriptor listing 1 and 3 deletes set 2.
            int[] measurementSetIdsToDelete = (await _uow.MeasurementSetRepository.GetMeasurementSetsIdsByBatchAsync(descriptor.MeasurementBatchId))
                .Except(
                    descriptor.MeasurementSets.Select(item => item.MeasurementSetId).ToArray())
                .ToArray();

            if (measurementSetIdsToDelete.Any())
                await _measurementInitService.DeleteMeasurementSetsAndRelatedAsync(descriptor.MeasurementBatchId, measurementSetIdsToDelete);

            // Point ids are read after the set deletion, so the list already reflects whatever
            // that deletion removed.
            int[] existingPointIds = await _uow.MeasurementPointRepository.GetMeasurementPointIdsByBatchAsync(descriptor.MeasurementBatchId);

            // Worked out before the new points are created, so points added by this call cannot
            // end up in the delete list.
            int[] measurementPointIdsToDelete = existingPointIds
                .Except(descriptor.MeasurementPoints.Select(item => item.MeasurementPointId).ToArray()).ToArray();

            await _measurementPointService.CreateMeasurementPointsAsync(descriptor.NewMeasurementPoints);

            if (measurementPointIdsToDelete.Any())
                await _measurementInitService.DeleteMeasurementPointsAndRelatedAsync(descriptor.MeasurementBatchId, measurementPointIdsToDelete);

            // Read again so the list contains the newly created points and no longer contains the
            // deleted ones.
            int[] measurementPointIds = await _uow.MeasurementPointRepository.GetMeasurementPointIdsByBatchAsync(descriptor.MeasurementBatchId);

            // Primary ranges are chosen before secondary ones, and both before the test accuracy
            // ratio update and the recalculation that follow.
            await PreSelectToolRangeToMeasurementPointsAsync(MeasurementToolType.Primary, measurementPointIds);
            await PreSelectToolRangeToMeasurementPointsAsync(MeasurementToolType.Secondary, measurementPointIds);

            await _measurementService.UpdateTestAccuracyRatioAsync(measurementPointIds);

            // Decimal places and significant figures are updated only when the descriptor carries
            // sets.
            if (descriptor.MeasurementSets.Any())
                await _measurementSetService.UpdateDecimalPlacesAndSignificantFiguresAsync(descriptor.MeasurementSets.ToList(), descriptor.MeasurementBatchId);

            // Every point of the batch is reserialized and recalculated here, with
            // updateTechnician false rather than the default true used by reading-related callers.
            await RecalculateMeasurementsAndRelatedByPointsAsync(measurementPointIds, descriptor.MeasurementBatchId, descriptor.ServiceOrderItemId, updateTechnician: false);
            // Cleanup runs last, after all sets and points of the batch have reached their final
            // state.
            await _measurementInitService.CleanUpToolsAndConditionsAsync(new[] { descriptor.ServiceOrderItemId });
        }

        /// <summary>
        /// Main reading entry path for one measurement. Its environment condition is brought up to
        /// date and widened from the sandbox first, then the form is reloaded, rounding parameters,
        /// calculation parameters and reading entry logic are built, the sent readings are stored
        /// on the model and the measurement is calculated or reset. The batch result, events and
        /// the result view follow, with the form reloaded once more so the view shows stored state.
        /// </summary>
        public async Task<MeasurementCalculateResult> CalculateAsync(int measurementId, string[] newValues, int reading)
        {
            MeasurementFormInfo measurementForm = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByMeasurementAsync(measurementId);

            MeasurementModel measurementModel = await _uow.MeasurementRepository.GetMeasurementModelAsync(measurementId);

            // Measurements without a condition skip the condition upsert, and the value merge
            // below returns at once for them.
            if (measurementModel.MeasurementConditionId != null)
            {
                await UpdateMeasurementConditionsAsync(measurementId, measurementModel, measurementForm.TrackEnvironmentConditionsSeparately);
                // Reloaded because the condition update recalculates every measurement of the
                // point, this one included, so the model read before it would be out of date.
                measurementModel = await _uow.MeasurementRepository.GetMeasurementModelAsync(measurementId);
            }

            await UpdateMeasurementConditionValuesAsync(measurementForm.TrackEnvironmentConditionsSeparately, measurementModel.MeasurementBatchId, measurementModel.MeasurementConditionId);
            // Reloaded after the condition values are saved so the rounding and calculation
            // parameters built next see them.
            measurementForm = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByMeasurementAsync(measurementId);

            RoundingTypeParameters roundingTypeParameters =
                await _measurementService.PullRoundingTypeParametersAsync(measurementForm, includeReadingRoundingTypeParameters: true);

            List<MeasurementCalculationParameterView> parameters =
                await _measurementService.ComposeMeasurementParametersAsync(measurementForm, true);

            // The entry logic is chosen by the form's reading entry logic, reading entry math and
            // double substitution sequence, and is used both to store the readings and to count
            // them at the end.
            IReadingEntryLogic readingEntryLogic =
                ReadingEntryLogicFactory.Create(measurementForm.ReadingEntryLogic, measurementForm.ReadingEntryMath, measurementForm.DoubleSubstitutionSequence);

            // All sent values replace the stored readings on the model, so a blank entry in
            // newValues clears that reading.
            await SerializeSingleValuesAsync(readingEntryLogic, measurementModel, measurementForm, newValues, reading, roundingTypeParameters, parameters);

            // When every sent entry is blank, the measurement is reset instead of calculated, and
            // the in-memory model is stamped with the current employee and client local time so
            // the returned view matches the reset.
            if (newValues.AnyNotEmpty())
            {
                await _measurementService.CalculateMeasurementAsync(measurementModel, measurementForm, roundingTypeParameters, parameters);
            }
            else
            {
                await _measurementService.ResetMeasurementAsync(measurementId);
                measurementModel.Reset(
                    _measurementContext.Employee.Id,
                    _measurementContext.Employee.AliasFullName,
                    _measurementContext.ClientLocalTime);
            }

            // The batch result is refreshed before the two events are published and before it is
            // read back for the response.
            await RecalculateBatchAndRelatedAsync(measurementModel.MeasurementBatchId, measurementModel.ServiceOrderItemId);
            await _mediator.Publish(new ServicedEvent(measurementModel.ServiceOrderItemId));
            await _mediator.Publish(new ReadingEntryEvent(measurementModel.MeasurementBatchId));
            MeasurementBatchResult mBatchResult = await _uow.MeasurementBatchRepository.GetMeasurementBatchResultAsync(measurementModel.MeasurementBatchId);
            // The batch result comes straight from the repository while the point result is
            // calculated by the service for the measurement's point.
            MeasurementBatchResult mPointResult = await _measurementService.CalculateMeasurementPointResultAsync(measurementModel.MeasurementPointId);

            // The stored values are parsed back into numbers to count the readings actually
            // entered, which the result reports next to the reading index that was sent.
            double?[] values = readingEntryLogic.Deserialize(measurementModel.Values, measurementForm.Readings);
            int actualEntryCount = MeasurementValueUtil.GetActualEntryCount(values, measurementForm.Readings);

            // Re-fetch measurement form
            measurementForm = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByMeasurementAsync(measurementId);
            return MeasurementCalculateResult.Create(measurementModel, measurementForm, mBatchResult, actualEntryCount, reading, mPointResult);
        }

        /// <summary>
        /// Joins the non-blank entries with JoinByComma, or returns null when there are none; for
        /// example an input of an empty string and a blank one gives null.
        /// </summary>
        private static string GetValuesErrorsString(IReadOnlyCollection<string> values)
        {
            return values.Any(item => item.IsNotNullOrWhiteSpace())
                ? values.Where(item => item.IsNotNullOrWhiteSpace()).JoinByComma()
                : null;
        }

        /// <summary>
        /// Rebuilds the measurement's condition when it has not yet been entered, or always when
        /// forceUpdateOfSandbox is set, which CalculateAsync passes as the form's separate tracking
        /// flag. The condition is upserted for the point, the sandbox condition of the order item
        /// is preselected and copied into it, and the point's test accuracy ratio and measurements
        /// are recalculated.
        /// </summary>
        private async Task UpdateMeasurementConditionsAsync(int measurementId, MeasurementModel measurementModel, bool forceUpdateOfSandbox = false)
        {
            // A null condition id is checked as 0.
            if (await _uow.MeasurementConditionRepository.IsConditionAlreadyEnteredAsync(measurementModel.MeasurementConditionId ?? 0) == false || forceUpdateOfSandbox)
            {
                int measurementConditionId = await _measurementConditionService.UpsertMeasurementConditionAndRelatedAsync(
                    measurementModel.MeasurementConditionId ?? 0,
                    measurementModel.MeasurementPointId);

                // Only the in-memory model gets the new condition id; CalculateAsync reloads the
                // model from storage after this method.
                measurementModel.MeasurementConditionId = measurementConditionId;

                await _measurementConditionService.PreSelectSandboxConditionAsync(
                    measurementModel.ServiceOrderItemId);

                await _measurementConditionService.UpdateMeasurementConditionFromSandboxAsync(
                    measurementId,
                    measurementModel.ServiceOrderItemId,
                    measurementConditionId,
                    measurementModel.Values);

                await _measurementService.UpdateTestAccuracyRatioAsync(new[] { measurementModel.MeasurementPointId });
                await RecalculateMeasurementsAndRelatedByPointAsync(measurementModel.MeasurementPointId, measurementModel.MeasurementBatchId, measurementModel.ServiceOrderItemId, updateTechnician: false);
            }
        }

        /// <summary>
        /// Merges the batch's sandbox factor values into the factors of one measurement condition,
        /// matching them by FactorId. When conditions are tracked separately, Min and Max widen to
        /// include every new sandbox value; otherwise only missing bounds and a missing fluctuation
        /// are filled, and existing values stay as they are. All changes are written by one save at
        /// the end.
        /// </summary>
        private async Task UpdateMeasurementConditionValuesAsync(bool trackEnvironmentConditionsSeparately, int measurementBatchId, int? measurementConditionId)
        {
            // Without a condition there are no factors to update and nothing is saved.
            if (measurementConditionId == null) { return; }

            List<SandboxFactorView> measurementConditionSandboxFactors =
                await _uow.MeasurementConditionFactorRepository.GetSandboxConditionFactorsByBatchAsync(measurementBatchId);

            foreach (MeasurementConditionFactor measurementConditionFactor in await _uow.MeasurementConditionFactorRepository.GetMeasurementConditionFactorsAsync(
                new[] {
                    measurementConditionId.Value
                }))
            {
                // Uses the first sandbox factor with the same FactorId; factors with no sandbox
                // match, or whose sandbox value is null, are left unchanged.
                SandboxFactorView matchingSandboxFactor = measurementConditionSandboxFactors.FirstOrDefault(item => item.FactorId == measurementConditionFactor.FactorId);

                if (matchingSandboxFactor is null || matchingSandboxFactor.FactorValue == null) { continue; }

                // Example: Min 20, Max 22 and a sandbox value of 23 give Min 20 and Max 23, after
                // which the fluctuation is recalculated from the new bounds.
                if (trackEnvironmentConditionsSeparately)
                {
                    // Allow the condition values to always grow and become more accurate with new values
                    measurementConditionFactor.Min = measurementConditionFactor.Min == null
                        ? matchingSandboxFactor.FactorValue
                        : Math.Min(measurementConditionFactor.Min.Value, matchingSandboxFactor.FactorValue.Value);

                    measurementConditionFactor.Max = measurementConditionFactor.Max == null
                        ? matchingSandboxFactor.FactorValue
                        : Math.Max(measurementConditionFactor.Max.Value, matchingSandboxFactor.FactorValue.Value);

                    measurementConditionFactor.Fluctuation = measurementConditionFactor.CalculateFluctuation();
                }
                else
                {
                    // Example: Min null, Max 22 and a sandbox value of 21 give Min 21 and leave
                    // Max at 22; a factor with both bounds set is not changed by the sandbox at
                    // all.
                    if (measurementConditionFactor.Min is null || measurementConditionFactor.Max is null)
                    {
                        if (measurementConditionFactor.Min is null)
                        {
                            measurementConditionFactor.Min = matchingSandboxFactor.FactorValue;
                        }

                        if (measurementConditionFactor.Max is null)
                        {
                            measurementConditionFactor.Max = matchingSandboxFactor.FactorValue;
                        }
                    }

                    // An existing fluctuation is kept even when a bound was just filled in.
                    if (measurementConditionFactor.Fluctuation is null)
                    {
                        measurementConditionFactor.Fluctuation = measurementConditionFactor.CalculateFluctuation();
                    }
                }
            }

            try
            {
                // Writes every factor change from the loop in a single save.
                await _uow.CompleteAsync();
            }
            catch (Exception)
            {
                // Not thrown, see above.
            }
        }

        /// <summary>
        /// Assigns a primary tool to a measurement point and to the other points chosen by the
        /// selection scope. A set with the primary tool disabled gets an empty result and no
        /// change. Otherwise a matching measurement tool record already on the order item is reused
        /// and converted from an auxiliary tool, or a record is upserted from the tool id or from
        /// manually entered tool fields. Points are then updated, ratios and decimal places
        /// refreshed, measurements recalculated, and for a selected tool the employee's choice is
        /// stored and PrimaryToolSelectedEvent published.
        /// </summary>
        public async Task<ChangePrimaryToolResultView> ChangePrimaryToolAsync(ChangeToolDescriptor descriptor)
        {
            MeasurementFormInfo measurementForm = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByPointAsync(descriptor.MeasurementPointId);

            bool primaryToolEnabled = await _uow.MeasurementSetRepository.IsPrimaryToolEnabledAsync(measurementForm.MeasurementSetId);

            // Returns before any lookup or change; the view carries an empty point list and
            // MeasurementToolId keeps its default.
            if (!primaryToolEnabled)
            {
                return new ChangePrimaryToolResultView
                {
                    MeasurementPointIds = new List<int>()
                };
            }

            MeasurementTool measurementTool = null;

            // Only a selected tool is looked up; without one the record always comes from the
            // descriptor upsert below.
            if (descriptor.IsToolSelected())
            {
                int toolId = descriptor.NewToolId.GetValueOrDefault();

                var auxToolSpecification = new AuxiliaryMeasurementToolSpecification();

                var toolSpec = new MeasurementToolByToolSpecification(toolId);

                var orderItemSpec = new OrderItemMeasurementToolSpecification(measurementForm.ServiceOrderItemId);

                var typeSpec = new MeasurementToolTypeMeasurementToolSpecification(descriptor.MeasurementToolType);

                // All four specifications must match: the same tool, the same order item, the
                // auxiliary specification and the requested tool type.
                measurementTool = await _uow.MeasurementToolRepository.GetMeasurementToolAsync(
                    toolSpec
                        .And(orderItemSpec)
                        .And(auxToolSpecification)
                        .And(typeSpec));
            }

            if (measurementTool == null)
            {
                // A selected tool without manually entered fields is upserted by tool id and type;
                // any other case, including a tool described only by manual fields, is upserted
                // from the whole descriptor.
                if (descriptor.IsToolSelected() && descriptor.DoesNotContainsManuallyEnteredToolFields())
                {
                    measurementTool = await _measurementToolService.UpsertMeasurementToolAsync(
                        descriptor.NewToolId.GetValueOrDefault(),
                        descriptor.MeasurementToolType,
                        measurementForm.ServiceOrderItemId);
                }
                else
                {
                    measurementTool = await _measurementToolService.UpsertMeasurementToolAsync(
                        measurementForm.ServiceOrderItemId,
                        descriptor);
                }
            }
            else
            {
                // An existing matching record is converted into a measurement tool rather than
                // creating a second record for the same tool.
                AuxiliaryToolsExtension.ConvertAuxiliaryToMeasurementTool(measurementTool);
            }

            int serviceOrderId = await _uow.ServiceOrderRepository.GetServiceOrderIdByServiceOrderItemAsync(measurementForm.ServiceOrderItemId);

            // Besides the tool ids, the descriptor carries the point, batch, order, order item and
            // set ids and the selection scope; true here is the only argument that differs from
            // the descriptor built in ChangeSecondaryToolAsync.
            var updateMeasurementsTool = new UpdateMeasurementsToolDescriptor(
                measurementTool.Id,
                descriptor.NewToolId,
                descriptor.ToolTypeId,
                descriptor.MeasurementPointId,
                measurementForm.MeasurementBatchId,
                serviceOrderId,
                measurementForm.ServiceOrderItemId,
                measurementForm.MeasurementSetId,
                descriptor.ToolSelectionScope,
                true,
                descriptor.AdditionalTool);

            UpdateMeasurementToolResultView resultView = await _measurementToolService.UpdateMeasurementsToolAsync(updateMeasurementsTool);

            measurementForm.ReferenceStandardToolId = descriptor.NewToolId;

            // The test accuracy ratio is refreshed for the edited point only, while decimal places
            // and recalculation cover every point the tool update returned.
            await _measurementService.UpdateTestAccuracyRatioAsync(new[] { descriptor.MeasurementPointId });
            int[] measurementPointIds = resultView.MeasurementPointIds.ToArray();
            await _measurementSetService.PreSelectDecimalPlacesAsync(measurementPointIds);

            await RecalculateMeasurementsAndRelatedByPointsAsync(
                measurementPointIds,
                measurementForm.MeasurementBatchId,
                measurementForm.ServiceOrderItemId,
                updateTechnician: false);

            await _mediator.Publish(new ServicedEvent(measurementForm.ServiceOrderItemId));

            // Without a selected tool, no employee selection is stored and no
            // PrimaryToolSelectedEvent is published, and the view leaves
            // AllMeasurementPointsHasNominalOrExpectedValue at its default.
            if (!descriptor.IsToolSelected())
            {
                return new ChangePrimaryToolResultView
                {
                    MeasurementToolId = measurementTool.Id,
                    MeasurementPointIds = resultView.MeasurementPointIds,
                    IsToolRangesAvailable = resultView.IsToolRangesAvailable
                };
            }

            // The employee's choice is recorded with the Primary tool type together with the
            // additional tools, session token, rule scope, parameter and order item.
            var upsertEmployeeToolSelectionDescriptor = new UpsertEmployeeToolSelectionDescriptor(
                descriptor.NewToolId.GetValueOrDefault(),
                descriptor.AdditionalToolIds,
                descriptor.AdditionalTool,
                descriptor.SessionToken,
                descriptor.RuleSelectionScope,
                MeasurementToolType.Primary,
                measurementForm.ParameterId,
                measurementForm.ServiceOrderItemId);

            await _employeeToolSelectionService.UpsertEmployeeToolSelectionAsync(upsertEmployeeToolSelectionDescriptor);
            await _mediator.Publish(new PrimaryToolSelectedEvent(descriptor.NewToolId.GetValueOrDefault(), measurementForm.ServiceOrderItemId));

            return new ChangePrimaryToolResultView
            {
                MeasurementToolId = measurementTool.Id,
                MeasurementPointIds = resultView.MeasurementPointIds,
                IsToolRangesAvailable = resultView.IsToolRangesAvailable,
                AllMeasurementPointsHasNominalOrExpectedValue = resultView.AllMeasurementPointsHasNominalOrExpectedValue,
            };
        }

        /// <summary>
        /// Runs the single primary change, then upserts the descriptor's additional tools against
        /// the measurement tool id it returned. The order item id is looked up again by point, and
        /// the additional tools are upserted after all recalculation and events of the primary
        /// change.
        /// </summary>
        public async Task<ChangePrimaryToolResultView> ChangePrimaryToolMultipleAsync(ChangeToolDescriptor descriptor)
        {
            ChangePrimaryToolResultView changePrimaryResult = await ChangePrimaryToolAsync(descriptor);
            int orderItemId = await _uow.MeasurementPointRepository.GetServiceOrderItemIdAsync(descriptor.MeasurementPointId);

            var upsertAdditionalToolsDescriptor = new UpsertAdditionalMeasurementToolsDescriptor
            {
                ToolIds = descriptor.AdditionalToolIds,
                MeasurementToolId = changePrimaryResult.MeasurementToolId,
                MeasurementToolType = descriptor.MeasurementToolType,
                ServiceOrderItemId = orderItemId
            };

            await _measurementToolService.UpsertAdditionalMeasurementToolsAsync(upsertAdditionalToolsDescriptor);
            return changePrimaryResult;
        }

        /// <summary>
        /// Mirrors ChangePrimaryToolAsync for the secondary tool with the same lookup, conversion
        /// and upsert of the measurement tool record. Unlike the primary path it does not refresh
        /// test accuracy ratios or decimal places, does not recalculate measurements and publishes
        /// no tool-selected event; ServicedEvent is published right after the points are updated.
        /// The employee's choice is stored only for a selected tool, and the returned view is
        /// filled the same way in both cases.
        /// </summary>
        public async Task<ChangePrimaryToolResultView> ChangeSecondaryToolAsync(ChangeToolDescriptor descriptor)
        {
            MeasurementFormInfo measurementForm = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByPointAsync(descriptor.MeasurementPointId);

            bool secondaryToolEnabled = await _uow.MeasurementSetRepository.IsSecondaryToolEnabledAsync(measurementForm.MeasurementSetId);

            // A set with the secondary tool disabled returns an empty point list and changes
            // nothing.
            if (!secondaryToolEnabled)
            {
                return new ChangePrimaryToolResultView
                {
                    MeasurementPointIds = new List<int>()
                };
            }

            MeasurementTool measurementTool = null;

            if (descriptor.IsToolSelected())
            {
                var auxToolSpecification = new AuxiliaryMeasurementToolSpecification();

                var toolSpec = new MeasurementToolByToolSpecification(descriptor.NewToolId.GetValueOrDefault());
                var orderItemSpec = new OrderItemMeasurementToolSpecification(measurementForm.ServiceOrderItemId);
                var typeSpec = new MeasurementToolTypeMeasurementToolSpecification(descriptor.MeasurementToolType);

                measurementTool = await _uow.MeasurementToolRepository.GetMeasurementToolAsync(
                    toolSpec
                        .And(orderItemSpec)
                        .And(auxToolSpecification)
                        .And(typeSpec));
            }

            if (measurementTool == null)
            {
                // Same choice as the primary path: upsert by tool id and type for a selected tool
                // without manual fields, otherwise from the whole descriptor.
                if (descriptor.IsToolSelected() && descriptor.DoesNotContainsManuallyEnteredToolFields())
                {
                    measurementTool = await _measurementToolService.UpsertMeasurementToolAsync(
                        descriptor.NewToolId.GetValueOrDefault(),
                        descriptor.MeasurementToolType,
                        measurementForm.ServiceOrderItemId);
                }
                else
                {
                    measurementTool = await _measurementToolService.UpsertMeasurementToolAsync(
                        measurementForm.ServiceOrderItemId,
                        descriptor);
                }
            }
            else
            {
                AuxiliaryToolsExtension.ConvertAuxiliaryToMeasurementTool(measurementTool);
            }

            int serviceOrderId = await _uow.ServiceOrderRepository.GetServiceOrderIdByServiceOrderItemAsync(measurementForm.ServiceOrderItemId);

            var updateMeasurementsTool = new UpdateMeasurementsToolDescriptor(
                measurementTool.Id,
                descriptor.NewToolId,
                descriptor.ToolTypeId,
                descriptor.MeasurementPointId,
                measurementForm.MeasurementBatchId,
                serviceOrderId,
                measurementForm.ServiceOrderItemId,
                measurementForm.MeasurementSetId,
                descriptor.ToolSelectionScope,
                false,
                descriptor.AdditionalTool);

            // Returns the points that were updated and whether tool ranges are available, which
            // pass straight into the returned view.
            UpdateMeasurementToolResultView resultView = await _measurementToolService.UpdateMeasurementsToolAsync(updateMeasurementsTool);

            await _mediator.Publish(new ServicedEvent(measurementForm.ServiceOrderItemId));

            if (descriptor.IsToolSelected())
            {
                var upsertEmployeeToolSelectionDescriptor = new UpsertEmployeeToolSelectionDescriptor(
                    descriptor.NewToolId.GetValueOrDefault(),
                    descriptor.AdditionalToolIds,
                    descriptor.AdditionalTool,
                    descriptor.SessionToken,
                    descriptor.RuleSelectionScope,
                    MeasurementToolType.Secondary,
                    measurementForm.ParameterId,
                    measurementForm.ServiceOrderItemId);

                await _employeeToolSelectionService.UpsertEmployeeToolSelectionAsync(upsertEmployeeToolSelectionDescriptor);
            }

            return new ChangePrimaryToolResultView
            {
                MeasurementToolId = measurementTool.Id,
                MeasurementPointIds = resultView.MeasurementPointIds,
                IsToolRangesAvailable = resultView.IsToolRangesAvailable,
                AllMeasurementPointsHasNominalOrExpectedValue = resultView.AllMeasurementPointsHasNominalOrExpectedValue,
            };
        }

        /// <summary>
        /// Runs the secondary tool change, then upserts the additional tools against the
        /// measurement tool id it produced, for the order item found through the point.
        /// </summary>
        public async Task<ChangePrimaryToolResultView> ChangeSecondaryToolMultipleAsync(ChangeToolDescriptor descriptor)
        {
            ChangePrimaryToolResultView result = await ChangeSecondaryToolAsync(descriptor);
            int serviceOrderItemId = await _uow.MeasurementPointRepository.GetServiceOrderItemIdAsync(descriptor.MeasurementPointId);

            var upsertAdditionalToolsDescriptor = new UpsertAdditionalMeasurementToolsDescriptor
            {
                ToolIds = descriptor.AdditionalToolIds,
                MeasurementToolId = result.MeasurementToolId,
                MeasurementToolType = descriptor.MeasurementToolType,
                ServiceOrderItemId = serviceOrderItemId
            };

            await _measurementToolService.UpsertAdditionalMeasurementToolsAsync(upsertAdditionalToolsDescriptor);
            return result;
        }

        /// <summary>
        /// Plain read of the form information for one measurement, with no changes made.
        /// </summary>
        public async Task<MeasurementFormInfo> GetMeasurementFormByMeasurementAsync(int measurementId)
        {
            return await _uow.MeasurementPointRepository.GetMeasurementFormInfoByMeasurementAsync(measurementId);
        }

        /// <summary>
        /// Starts work on a batch and prepares it for reading entry. Order matters: the
        /// specification is preselected, tools are preselected, the sandbox condition is prepared
        /// and then filled from recently used factors, and ranges, test accuracy ratios, decimal
        /// places and specification conversions follow for the points the tool step returned.
        /// </summary>
        public async Task<CommenceWorkResult> CommenceWorkAsync(int measurementBatchId, string sessionId, List<RecentlyUsedFactorDescriptor> factors)
        {
            await _measurementBatchService.CommenceWorkAsync(measurementBatchId);

            SelectSpecificationResult specification = await _measurementInitService.PreSelectSpecificationAsync(measurementBatchId);

            var result = new CommenceWorkResult();
            // The specification result is handed to the work result, which is only returned after
            // all preselection steps have run.
            result.AddError(specification);

            int[] mPointIds = null;
            // With the company's new tool selection rule enabled, tools are first preselected from
            // preferences.
            if (_measurementContext.Company.UseNewToolSelectionRule)
            {
                mPointIds = await _measurementToolService.PreSelectToolsByPreferencesAsync(measurementBatchId);
            }

            // Reached with mPointIds null when the company flag is off, as well as when the
            // preference rule selected no points, so in both cases the session-based preselection
            // supplies the point ids.
            if (!mPointIds.IsAny())
                mPointIds = await _measurementToolService.PreSelectToolsAsync(measurementBatchId, sessionId);

            int serviceOrderItemId = await _uow.MeasurementBatchRepository.GetServiceOrderItemIdAsync(measurementBatchId);
            // The sandbox condition is preselected before the recently used factors are applied to
            // it.
            await _measurementConditionService.PreSelectSandboxConditionAsync(serviceOrderItemId);
            await _measurementConditionService.UpdateSandboxConditionFromRecentlyUsedAsync(serviceOrderItemId, factors);

            // Ranges, ratios, decimal places and conversions below cover only the points returned
            // by tool preselection.
            await PreSelectToolRangeToMeasurementPointsAsync(MeasurementToolType.Primary, mPointIds);
            await PreSelectToolRangeToMeasurementPointsAsync(MeasurementToolType.Secondary, mPointIds);

            await _measurementService.UpdateTestAccuracyRatioAsync(mPointIds);

            await _measurementSetService.PreSelectDecimalPlacesAsync(mPointIds);

            // Must be after _measurementService.UpdateTestAccuracyRatioAsync(mPointIds)
            await _measurementPointService.CalculateSpecificationConversionsAsync(mPointIds);

            return result;
        }

        /// <summary>
        /// Picks tool ranges for points of one tool type and applies them when any result. In
        /// grouped mode a single group supplies only the views kept by OnlySingleRanges, one range
        /// per point; several groups are ordered by size, flattened and regrouped by point, so each
        /// point gets all its candidate ranges with those from smaller groups first. Example: group
        /// A (P1 r1, P2 r2) and group B (P1 r3, P2 r4, P3 r5) give P1 [r1, r3], P2 [r2, r4], P3
        /// [r5].
        /// </summary>
        public async Task PreSelectToolRangeToMeasurementPointsAsync(MeasurementToolType measurementToolType, int[] measurementPointIds)
        {
            // An empty point list returns before the selector views are read.
            if (measurementPointIds.Empty()) return;
            ToolRangeSelectionView toolRangeSelection = await _measurementToolService.GetToolRangeSelectorViewsAsync(measurementPointIds, measurementToolType);
            // Nothing is applied when the selection is missing or neither the flat nor the grouped
            // list has views.
            if (toolRangeSelection == null || (!toolRangeSelection.ToolRangeSelectorViews.IsAny() && !toolRangeSelection.ToolRangeSelectorGroupViews.IsAny())) return;

            MeasurementPointToolRangeView[] toolRanges;

            if (toolRangeSelection.ToolApplicationMode == ToolApplicationMode.Grouped)
            {
                // Grouped mode with no groups returns even when flat selector views exist.
                if (toolRangeSelection.ToolRangeSelectorGroupViews.Count == 0) return;

                if (toolRangeSelection.ToolRangeSelectorGroupViews.Count == 1)
                {
                    ToolRangeSelectorGroupView groupView = toolRangeSelection.ToolRangeSelectorGroupViews.FirstOrDefault();
                    toolRanges = groupView == null
                        ? null
                        : MeasurementToolExtension.OnlySingleRanges(groupView.ToolRangeSelectorViews).Select(item =>
                            new MeasurementPointToolRangeView()
                            {
                                MeasurementPointId = item.MeasurementPointId,
                                ToolRangeIds = new int[1] { item.ToolRangeId }
                            }).ToArray();
                }
                else
                {
                    toolRanges = toolRangeSelection.ToolRangeSelectorGroupViews
                        .OrderBy(item => item.ToolRangeSelectorViews.Count)
                        .SelectMany(item => item.ToolRangeSelectorViews)
                        .GroupBy(item => item.MeasurementPointId)
                        .Select(item => new MeasurementPointToolRangeView()
                        {
                            MeasurementPointId = item.Key,
                            ToolRangeIds = item.ToList().Select(range => range.ToolRangeId).ToArray()
                        }).ToArray();
                }
            }
            else
            {
                // Outside grouped mode, each view kept by OnlySingleRanges gives one point with
                // exactly one range.
                toolRanges = MeasurementToolExtension.OnlySingleRanges(toolRangeSelection.ToolRangeSelectorViews).Select(item =>
                    new MeasurementPointToolRangeView()
                    {
                        MeasurementPointId = item.MeasurementPointId,
                        ToolRangeIds = new int[1] { item.ToolRangeId }
                    }).ToArray();
            }

            // When filtering leaves no ranges, the point service is not called.
            if (toolRanges.Empty()) return;
            await _measurementPointService.ApplyToolRangeToMeasurementPointsAsync(measurementToolType, toolRanges);
        }

        /// <summary>
        /// Manual pass/fail is applied only when the point's set allows it; otherwise the current
        /// batch result is returned unchanged and nothing is written.
        /// </summary>
        public async Task<MeasurementBatchResult> UpdateMeasurementsResultAsync(int measurementPointId, MeasurementResult measurementResult)
        {
            UpdateMeasurementsResultView view = await _uow.MeasurementSetRepository.GetMeasurementSetResultViewByPointAsync(measurementPointId);

            if (!view.AllowManualPassFail)
            {
                return await _uow.MeasurementBatchRepository.GetMeasurementBatchResultAsync(view.MeasurementBatchId);
            }

            // After storing the manual result, the batch result is refreshed before it is read
            // back, so the response shows the new outcome.
            await _measurementService.UpdateMeasurementsResultAsync(measurementPointId, measurementResult);
            await RecalculateBatchAndRelatedAsync(view.MeasurementBatchId, view.ServiceOrderItemId);
            return await _uow.MeasurementBatchRepository.GetMeasurementBatchResultAsync(view.MeasurementBatchId);
        }

        /// <summary>
        /// Same pattern as the manual pass/fail update but for a set's custom field result: ignored
        /// unless the set allows it, otherwise stored, the batch recalculated and its result
        /// returned.
        /// </summary>
        public async Task<MeasurementBatchResult> UpdateCustomFieldResultAsync(int measurementSetId, CustomFieldResult customFieldResult)
        {
            UpdateCustomFieldResultView view = await _uow.MeasurementSetRepository.GetCustomFieldResultViewAsync(measurementSetId);

            if (!view.AllowCustomFieldPassFail)
            {
                return await _uow.MeasurementBatchRepository.GetMeasurementBatchResultAsync(view.MeasurementBatchId);
            }

            await _measurementSetService.UpdateCustomFieldResultAsync(measurementSetId, customFieldResult);
            await RecalculateBatchAndRelatedAsync(view.MeasurementBatchId, view.ServiceOrderItemId);
            return await _uow.MeasurementBatchRepository.GetMeasurementBatchResultAsync(view.MeasurementBatchId);
        }

        /// <summary>
        /// Stores a new expected value only when the point's set uses expected values; a missing
        /// view also ends the call. Because the expected value changed, ranges for both tool types
        /// are chosen again before the test accuracy ratio and the point's measurements are
        /// recalculated, with the default technician update.
        /// </summary>
        public async Task UpdateExpectedValueAsync(UpdateExpectedValueDescriptor descriptor)
        {
            UpdateExpectedValueView view = await _uow.MeasurementSetRepository.GetUpdateExpectedValueViewByPointAsync(descriptor.MeasurementPointId);

            if (view == null || !view.UseExpectedValue) { return; }

            await _measurementPointService.UpdateExpectedValueAsync(descriptor);
            await PreSelectToolRangeToMeasurementPointsAsync(MeasurementToolType.Primary, new[] { descriptor.MeasurementPointId });
            await PreSelectToolRangeToMeasurementPointsAsync(MeasurementToolType.Secondary, new[] { descriptor.MeasurementPointId });

            await _measurementService.UpdateTestAccuracyRatioAsync(new[] { descriptor.MeasurementPointId });

            await RecalculateMeasurementsAndRelatedByPointAsync(
                descriptor.MeasurementPointId,
                view.MeasurementBatchId,
                view.ServiceOrderItemId);
        }

        /// <summary>
        /// Removes the secondary tool from one point together with that point's secondary tool
        /// ranges, in a single save; a missing point changes nothing.
        /// </summary>
        public async Task UnassignSecondaryToolAsync(int measurementPointId)
        {
            MeasurementPoint measurementPoint = await _uow.MeasurementPointRepository.GetAsync(new MeasurementPointSpecification(measurementPointId));

            if (measurementPoint == null) { return; }

            measurementPoint.MeasurementAdditionalToolId = null;

            List<MeasurementPointToolRange> measurementPointToolRanges = await _uow.MeasurementPointToolRangeRepository.GetByMeasurementPointIdAsync(measurementPointId, MeasurementToolType.Secondary);
            _uow.MeasurementPointToolRangeRepository.RemoveRange(measurementPointToolRanges);
            await _uow.CompleteAsync();

            // The order item id is read after the save for the event, which carries no point ids.
            int serviceOrderItemId = await _uow.MeasurementPointRepository.GetServiceOrderItemIdAsync(measurementPointId);
            await _mediator.Publish(new SecondaryToolUnassignedEvent(serviceOrderItemId));
        }

        /// <summary>
        /// Clears the primary tool only from points of the batch that use the given tool. No
        /// recalculation is done here; the event carries the order item and the affected point ids,
        /// and an empty match publishes nothing.
        /// </summary>
        public async Task UnassignPrimaryToolFromBatchAsync(int measurementBatchId, int toolId)
        {
            List<MeasurementPoint> measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsByBatchAndToolAsync(measurementBatchId, toolId);
            if (!measurementPoints.Any()) { return; }

            foreach (MeasurementPoint measurementPoint in measurementPoints)
            {
                measurementPoint.MeasurementToolId = null;
            }

            await _uow.CompleteAsync();
            int serviceOrderItemId = await _uow.MeasurementBatchRepository.GetServiceOrderItemIdAsync(measurementBatchId);
            int[] measurementPointIds = measurementPoints.Select(item => item.Id).Distinct().ToArray();
            await _mediator.Publish(new PrimaryToolUnassignedEvent(serviceOrderItemId, measurementPointIds));
        }

        /// <summary>
        /// Clears the primary tool from every point of the order item. Both the navigation and the
        /// id are set to null, while UnassignPrimaryToolFromBatchAsync clears only the id.
        /// </summary>
        public async Task UnassignPrimaryToolsFromItemAsync(int serviceOrderItemId)
        {
            var serviceOrderItemMeasurementPointSpecification = new OrderItemMeasurementPointSpecification(serviceOrderItemId);
            List<MeasurementPoint> measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(serviceOrderItemMeasurementPointSpecification);
            if (!measurementPoints.Any()) { return; }

            foreach (MeasurementPoint measurementPoint in measurementPoints)
            {
                measurementPoint.MeasurementTool = null;
                measurementPoint.MeasurementToolId = null;
            }

            await _uow.CompleteAsync();
            int[] measurementPointIds = measurementPoints.Select(item => item.Id).Distinct().ToArray();
            await _mediator.Publish(new PrimaryToolUnassignedEvent(serviceOrderItemId, measurementPointIds));
        }

        /// <summary>
        /// Clears the primary tool of one point, saves, and publishes the event with that point's
        /// id; a missing point changes nothing.
        /// </summary>
        public async Task UnassignPrimaryToolFromPointAsync(int measurementPointId)
        {
            MeasurementPoint measurementPoint =
                await _uow.MeasurementPointRepository.GetAsync(new MeasurementPointSpecification(measurementPointId));

            if (measurementPoint == null) { return; }

            measurementPoint.MeasurementToolId = null;

            await _uow.CompleteAsync();
            int serviceOrderItemId = await _uow.MeasurementPointRepository.GetServiceOrderItemIdAsync(measurementPointId);
            await _mediator.Publish(new PrimaryToolUnassignedEvent(serviceOrderItemId, new[] { measurementPointId }));
        }

        /// <summary>
        /// Clears the secondary tool from every point of the order item. Unlike
        /// UnassignSecondaryToolAsync, no secondary tool ranges are removed here, and the event
        /// carries only the order item id.
        /// </summary>
        public async Task UnassignSecondaryToolsFromItemAsync(int serviceOrderItemId)
        {
            var serviceOrderItemMeasurementPointSpecification = new OrderItemMeasurementPointSpecification(serviceOrderItemId);
            List<MeasurementPoint> measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(serviceOrderItemMeasurementPointSpecification);
            if (!measurementPoints.Any()) { return; }

            foreach (MeasurementPoint measurementPoint in measurementPoints)
            {
                measurementPoint.MeasurementAdditionalTool = null;
                measurementPoint.MeasurementAdditionalToolId = null;
            }

            await _uow.CompleteAsync();
            await _mediator.Publish(new SecondaryToolUnassignedEvent(serviceOrderItemId));
        }

        /// <summary>
        /// Vendor tools are validated against the company only when tool ids are given, and invalid
        /// ones throw BusinessException before anything is written. The auxiliary measurement tools
        /// are upserted in every case, even with no ids, while the employee's auxiliary selections
        /// are stored only when ids exist.
        /// </summary>
        public async Task AddAuxiliaryToolsAsync(AddAuxiliaryToolsDescriptor descriptor)
        {
            bool anyToolIds = descriptor.AnyToolIds();
            if (anyToolIds)
            {
                if (!await _uow.ToolRepository.IsVendorToolsValidAsync(descriptor.ToolIds, descriptor.CompanyId))
                {
                    throw new BusinessException(Message.CompanyManager_Tool_InvalidTools);
                }
            }

            var upsertAuxiliaryMeasurementToolsDescriptor = _mapper.Map<UpsertAuxiliaryMeasurementToolsDescriptor>(descriptor);
            await _measurementToolService.UpsertAuxiliaryMeasurementToolsAsync(upsertAuxiliaryMeasurementToolsDescriptor);

            if (anyToolIds)
            {
                var upsertAuxiliaryToolSelectionsDescriptor = _mapper.Map<UpsertAuxiliaryToolSelectionsDescriptor>(descriptor);
                await _employeeToolSelectionService.UpsertAuxiliaryToolSelectionsAsync(upsertAuxiliaryToolSelectionsDescriptor);
            }

            await _mediator.Publish(new ServicedEvent(descriptor.ServiceOrderItemId));
        }

        /// <summary>
        /// The batch view is read first so the batch and order item are known for the final
        /// refresh. All measurements and conditions of the point are then reset, and only the batch
        /// result is recalculated.
        /// </summary>
        public async Task DiscardMeasurementPointReadingsAsync(int measurementPointId)
        {
            BatchItemView mBatchView = await _uow.MeasurementRepository.GetBatchItemViewAsync(measurementPointId);

            await _measurementService.ResetMeasurementsByMeasurementPointAsync(measurementPointId);
            await _measurementConditionService.ResetMeasurementConditionsByPointAsync(measurementPointId);
            await RecalculateBatchAndRelatedAsync(mBatchView.MeasurementBatchId, mBatchView.ServiceOrderItemId);
        }

        /// <summary>
        /// Discards the last reading from every measurement of a point.
        /// MeasurementValueUtil.GetActualLastReading picks one reading position from the values of
        /// all the point's measurements, and that same position is removed from each. A measurement
        /// that still has entries is recalculated from its new values; one left empty is reset and
        /// stamped with the current employee and time. The batch result is refreshed once at the
        /// end.
        /// </summary>
        public async Task DiscardMeasurementLastReadingsAsync(int measurementPointId)
        {
            BatchItemReadingsView mBatchView = await _uow.MeasurementRepository.GetBatchItemReadingsViewAsync(measurementPointId);
            List<MeasurementModel> measurementModels = await _uow.MeasurementRepository.LoadMeasurementModelsPointAsync(measurementPointId);

            IEnumerable<string> values = measurementModels.Select(x => x.Values);
            int? readingToDiscard = MeasurementValueUtil.GetActualLastReading(values, mBatchView.Readings);

            // No position found means there is nothing to discard, so nothing is changed.
            if (readingToDiscard is null) { return; }

            MeasurementFormInfo measurementForm = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByPointAsync(measurementPointId);

            if (measurementForm is null) { return; }

            foreach (MeasurementModel measurementModel in measurementModels)
            {
                string[] newValues = MeasurementValueUtil.DiscardReading((int)readingToDiscard, measurementModel.Values, mBatchView.Readings);

                if (newValues.AnyNotEmpty())
                {
                    // The remaining entries are written back in the stored text format before the
                    // calculation reads the model.
                    measurementModel.Values = MeasurementValueUtil.ValuesToString(newValues, mBatchView.Readings);

                    // Reading rounding parameters are excluded here and the parameters are
                    // composed with false, unlike CalculateAsync, which passes true in both calls.
                    RoundingTypeParameters roundingTypeParameters =
                        await _measurementService.PullRoundingTypeParametersAsync(measurementForm, includeReadingRoundingTypeParameters: false);

                    List<MeasurementCalculationParameterView> parameters =
                        await _measurementService.ComposeMeasurementParametersAsync(measurementForm, false);

                    await _measurementService.CalculateMeasurementAsync(measurementModel, measurementForm,
                        roundingTypeParameters, parameters);
                }
                else
                {
                    await _measurementService.ResetMeasurementAsync(measurementModel.Id);
                    measurementModel.Reset(
                        _measurementContext.Employee.Id,
                        _measurementContext.Employee.AliasFullName,
                        _measurementContext.ClientLocalTime);
                }
            }

            await RecalculateBatchAndRelatedAsync(mBatchView.MeasurementBatchId, mBatchView.ServiceOrderItemId);
        }

        /// <summary>
        /// Resets all readings and conditions of the batch and resets its result rather than
        /// recalculating it; the order item event still follows so item-level results are
        /// refreshed.
        /// </summary>
        public async Task DiscardAllReadingsAsync(int measurementBatchId)
        {
            int serviceOrderItemId = await _uow.MeasurementBatchRepository.GetServiceOrderItemIdAsync(measurementBatchId);
            await _measurementService.ResetMeasurementsByMeasurementBatchAsync(measurementBatchId);
            await _measurementConditionService.ResetMeasurementConditionsByBatchAsync(measurementBatchId);
            await _measurementBatchService.ResetMeasurementBatchResultAsync(measurementBatchId);
            await _mediator.Publish(new OrderItemRelatedResultsChangedEvent(serviceOrderItemId));
        }

        /// <summary>
        /// After the batch's conditions are overridden, every point of the batch is reserialized
        /// and recalculated, since the conditions feed their calculation.
        /// </summary>
        public async Task OverrideMeasurementConditionsAsync(int measurementBatchId, List<ConditionFactorDescriptor> descriptors)
        {
            await _measurementConditionService.OverrideMeasurementConditionsAsync(measurementBatchId, descriptors);
            int serviceOrderItemId = await _uow.MeasurementBatchRepository.GetServiceOrderItemIdAsync(measurementBatchId);
            int[] measurementPointIds = await _uow.MeasurementPointRepository.GetMeasurementPointIdsByBatchAsync(measurementBatchId);
            await RecalculateMeasurementsAndRelatedByPointsAsync(measurementPointIds, measurementBatchId, serviceOrderItemId, updateTechnician: false);
            await _mediator.Publish(new ServicedEvent(serviceOrderItemId));
        }

        /// <summary>
        /// Upserts the condition with the given factors, then finds its point, batch and order item
        /// through the condition id. The point's test accuracy ratio and measurements are
        /// recalculated before the order item's sandbox is updated with the same factors, and
        /// ServicedEvent is published last.
        /// </summary>
        public async Task UpdateMeasurementConditionAndRelatedAsync(int measurementConditionId, int measurementPointId, ICollection<ConditionFactorDescriptor> conditionFactorDescriptors)
        {
            await _measurementConditionService.UpsertMeasurementConditionAndRelatedAsync(measurementConditionId, measurementPointId, conditionFactorDescriptors);
            MeasurementPointBatchItemView view = await _uow.MeasurementRepository.GetMeasurementPointBatchItemViewAsync(measurementConditionId);
            await _measurementService.UpdateTestAccuracyRatioAsync(new[] { view.MeasurementPointId });
            await RecalculateMeasurementsAndRelatedByPointAsync(view.MeasurementPointId, view.MeasurementBatchId, view.ServiceOrderItemId, updateTechnician: false);
            await _measurementConditionService.UpdateSandboxAndRelatedAsync(view.ServiceOrderItemId, conditionFactorDescriptors);
            await _mediator.Publish(new ServicedEvent(view.ServiceOrderItemId));
        }

        /// <summary>
        /// Only updates the condition and its related data; no measurement is recalculated and no
        /// event is published here.
        /// </summary>
        public async Task UpdateSandboxConditionAndRelatedAsync(int measurementConditionId, ICollection<ConditionFactorDescriptor> conditionFactorDescriptors)
        {
            await _measurementConditionService.UpdateMeasurementConditionAndRelatedAsync(measurementConditionId, conditionFactorDescriptors);
        }

        /// <summary>
        /// Applies ranges chosen by the caller, after checking that every point belongs to the
        /// current company; otherwise BusinessException is thrown before any change. Ratios and
        /// measurements are then recalculated for the same points.
        /// </summary>
        public async Task ApplyToolRangeToMeasurementPointsAsync(MeasurementToolType measurementToolType, ICollection<MeasurementPointToolRangeView> toolRanges)
        {
            int[] measurementPointIds = toolRanges.Select(item => item.MeasurementPointId).ToArray();

            if (!await _uow.MeasurementPointRepository.IsMeasurementPointsValidAsync(_measurementContext.Company.Id, measurementPointIds))
            {
                throw new BusinessException(Message.ServiceMeasurement_InvalidMeasurementPoints);
            }

            await _measurementPointService.ApplyToolRangeToMeasurementPointsAsync(measurementToolType, toolRanges);
            await _measurementService.UpdateTestAccuracyRatioAsync(measurementPointIds);

            // One batch view is read for all the point ids, and its batch and order item are used
            // for the recalculation of every point.
            BatchItemView mBatchView = await _uow.MeasurementPointRepository.GetBatchItemViewAsync(measurementPointIds);
            await RecalculateMeasurementsAndRelatedByPointsAsync(measurementPointIds, mBatchView.MeasurementBatchId, mBatchView.ServiceOrderItemId, updateTechnician: false);
        }

        /// <summary>
        /// When the point's not-taken information is already reset, the batch result is returned
        /// without saving or recalculating. Otherwise it is cleared, saved and the point's
        /// measurements recalculated before the result is read.
        /// </summary>
        public async Task<MeasurementBatchResult> RetakeMeasurementAsync(int measurementPointId)
        {
            RetakeMeasurementView view = await _uow.MeasurementPointRepository.GetRetakeMeasurementViewAsync(measurementPointId);

            if (view.MeasurementPoint.IsNotTakenInformationReset())
            {
                return await _uow.MeasurementBatchRepository.GetMeasurementBatchResultAsync(view.MeasurementBatchId);
            }

            view.MeasurementPoint.ResetNotTakenInformation();
            await _uow.CompleteAsync();
            await RecalculateMeasurementsAndRelatedByPointAsync(measurementPointId, view.MeasurementBatchId, view.ServiceOrderItemId);
            return await _uow.MeasurementBatchRepository.GetMeasurementBatchResultAsync(view.MeasurementBatchId);
        }

        /// <summary>
        /// Marks a point as not taken with the given result, certificate flag and reason, and
        /// saves. Empty conditions of the point are then filled from the order item's sandbox. A
        /// MeasurementsIncomplete result also marks the order item as limited. The point is
        /// recalculated last, so the returned batch result includes the change.
        /// </summary>
        public async Task<MeasurementBatchResult> UpdateNotTakenAsync(MeasurementNotTakenDescriptor descriptor)
        {
            RetakeMeasurementView view = await _uow.MeasurementPointRepository.GetRetakeMeasurementViewAsync(descriptor.MeasurementPointId);
            view.MeasurementPoint.SetNotTakenInformation(descriptor.Result, descriptor.HideFromCertificate, descriptor.Reason);
            await _uow.CompleteAsync();
            await _measurementConditionService.UpdateEmptyMeasurementConditionsFromSandboxAsync(descriptor.MeasurementPointId, view.ServiceOrderItemId);

            if (descriptor.Result == MeasurementNotTakenResult.MeasurementsIncomplete)
            {
                await _serviceOrderItemService.UpdateIsLimitedAsync(view.ServiceOrderItemId, true);
            }

            await RecalculateMeasurementsAndRelatedByPointAsync(descriptor.MeasurementPointId, view.MeasurementBatchId, view.ServiceOrderItemId);
            return await _uow.MeasurementBatchRepository.GetMeasurementBatchResultAsync(view.MeasurementBatchId);
        }

        /// <summary>
        /// Acclimation requirements for every set of the batch, evaluated with the context's client
        /// local time.
        /// </summary>
        public async Task<List<AcclimationRequirementsView>> GetAcclimationRequirementsViewsByBatchAsync(
            int measurementBatchId)
        {
            return await _uow.MeasurementSetRepository.GetAcclimationRequirementsViewsByBatchAsync(measurementBatchId, _measurementContext.ClientLocalTime);
        }

        public async Task<AcclimationRequirementsView> GetAcclimationRequirementsViewAsync(int measurementSetId)
        {
            // Acclimation requirements for one set, evaluated with the context's client local
            // time.
            return await _uow.MeasurementSetRepository.GetAcclimationRequirementsViewAsync(measurementSetId, _measurementContext.ClientLocalTime);
        }

        public async Task<List<MeasurementSetAcclimationView>> GetMeasurementSetAcclimationViewsAsync(int measurementBatchId)
        {
            // Acclimation views for the sets of a batch, also evaluated with the context's client
            // local time.
            return await _uow.MeasurementSetRepository.GetMeasurementSetAcclimationViewsAsync(measurementBatchId, _measurementContext.ClientLocalTime);
        }

        /// <summary>
        /// Recalculates the given measurements by id without reserializing their readings, then
        /// refreshes the batch result and publishes the order item event.
        /// </summary>
        private async Task RecalculateMeasurementsAndRelatedAsync(int[] measurementIds, int measurementBatchId, int serviceOrderItemId, bool updateTechnician = true, UncertaintyModel uncertaintyModel = null)
        {
            await _measurementService.RecalculateMeasurementsAsync(measurementIds, uncertaintyModel, updateTechnician);
            await RecalculateBatchAndRelatedAsync(measurementBatchId, serviceOrderItemId);
        }

        /// <summary>
        /// Fullest recalculation path. For every measurement on the given points, the stored
        /// readings are parsed and stored again through the current entry logic and conversion
        /// rule, so changed parameters or rules also change the converted values. The readings are
        /// saved before the measurements are recalculated, then specification conversions and the
        /// batch result follow.
        /// </summary>
        private async Task RecalculateMeasurementsAndRelatedByPointsAsync(int[] measurementPointIds, int measurementBatchId, int serviceOrderItemId, bool updateTechnician = true, UncertaintyModel uncertaintyModel = null)
        {
            // A form row is returned per measurement, so a point with several measurements yields
            // several rows and each of them is reserialized.
            List<MeasurementFormInfo> measurementFormViews = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByPointsAsync(measurementPointIds);
            int[] allMeasurementIds = measurementFormViews.Select(item => item.MeasurementId).ToArray();
            // All models are loaded in one query and matched to their forms by measurement id in
            // the loop.
            List<MeasurementModel> measurementModels = await _uow.MeasurementRepository.GetMeasurementModelsAsync(allMeasurementIds);

            foreach (MeasurementFormInfo measurementForm in measurementFormViews)
            {
                // Rounding and calculation parameters are composed for each form, since points may
                // differ in rounding, parameters and entry logic.
                RoundingTypeParameters measurementRoundingTypeParameters =
                    await _measurementService.PullRoundingTypeParametersAsync(measurementForm, includeReadingRoundingTypeParameters: true);

                List<MeasurementCalculationParameterView> parameters =
                    await _measurementService.ComposeMeasurementParametersAsync(measurementForm, true);

                IReadingEntryLogic readingEntryLogic =
                    ReadingEntryLogicFactory.Create(measurementForm.ReadingEntryLogic, measurementForm.ReadingEntryMath, measurementForm.DoubleSubstitutionSequence);

                // A form without a loaded model is skipped and its readings stay as stored.
                MeasurementModel measurementModel = measurementModels.FirstOrDefault(item => item.Id == measurementForm.MeasurementId);

                if (measurementModel != null)
                {
                    // Stored entries may already hold an earlier converted value;
                    // SerializeMultipleValuesAsync reads each entry through
                    // MeasurementValueUtil.GetValue with false before converting it again.
                    string[] values = readingEntryLogic.DeserializeToStringArray(measurementModel.Values, measurementForm.Readings);
                    await SerializeMultipleValuesAsync(readingEntryLogic, measurementModel, measurementForm, values, measurementRoundingTypeParameters, parameters);
                }
            }

            // The reserialized readings are saved first so the recalculation that follows works
            // from them.
            await _measurementService.UpdateMeasurementReadingsAsync(measurementModels);
            await _measurementService.RecalculateMeasurementsByPointsAsync(measurementPointIds, uncertaintyModel, updateTechnician);
            await _measurementPointService.CalculateSpecificationConversionsAsync(measurementPointIds);
            await RecalculateBatchAndRelatedAsync(measurementBatchId, serviceOrderItemId);
        }

        /// <summary>
        /// Public variant for several batches and items: it recalculates by points without
        /// reserializing readings or recomputing specification conversions, updates all the batch
        /// results at once and publishes one event carrying every order item id.
        /// </summary>
        public async Task RecalculateMeasurementsAndRelatedByPointsAsync(int[] measurementPointIds, int[] measurementBatchIds, int[] serviceOrderItemIds, bool updateTechnician = true)
        {
            await _measurementService.RecalculateMeasurementsByPointsAsync(measurementPointIds, updateTechnician: updateTechnician);
            await _measurementBatchService.UpdateMeasurementBatchesResultAsync(measurementBatchIds);
            await _mediator.Publish(new OrderItemRelatedResultsChangedEvent(serviceOrderItemIds));
        }

        /// <summary>
        /// Recalculates every point of every batch of the order item through the array variant,
        /// with the default technician update.
        /// </summary>
        public async Task RecalculateMeasurementsAndRelatedByOrderItemAsync(int serviceOrderItemId)
        {
            int[] measurementBatchIds = await _uow.MeasurementBatchRepository.GetMeasurementBatchIdsByServiceOrderItemAsync(serviceOrderItemId);
            int[] measurementPointIds = await _uow.MeasurementPointRepository.GetMeasurementPointIdsByBatchesAsync(measurementBatchIds);

            await RecalculateMeasurementsAndRelatedByPointsAsync(measurementPointIds, measurementBatchIds, new[] { serviceOrderItemId });
        }

        /// <summary>
        /// Single-point recalculation without reserializing readings; specification conversions are
        /// recomputed for that point before the batch result is refreshed.
        /// </summary>
        private async Task RecalculateMeasurementsAndRelatedByPointAsync(int measurementPointId, int measurementBatchId, int serviceOrderItemId, bool updateTechnician = true)
        {
            await _measurementService.RecalculateMeasurementsByPointAsync(measurementPointId, updateTechnician);
            await _measurementPointService.CalculateSpecificationConversionsAsync(new int[] { measurementPointId });
            await RecalculateBatchAndRelatedAsync(measurementBatchId, serviceOrderItemId);
        }

        /// <summary>
        /// End of every recalculation chain: the batch result is updated first, then the order item
        /// event is published so item-level results are built from it.
        /// </summary>
        private async Task RecalculateBatchAndRelatedAsync(int measurementBatchId, int serviceOrderItemId)
        {
            await _measurementBatchService.UpdateMeasurementBatchResultAsync(measurementBatchId);
            await _mediator.Publish(new OrderItemRelatedResultsChangedEvent(serviceOrderItemId));
        }

        /// <summary>
        /// Publishes only the order item event; no batch result is recalculated.
        /// </summary>
        public async Task RecalculateItemAndRelatedAsync(int serviceOrderItemId)
        {
            await _mediator.Publish(new OrderItemRelatedResultsChangedEvent(serviceOrderItemId));
        }

        /// <summary>
        /// Refreshes the results of every batch of the order item, then publishes the order item
        /// event.
        /// </summary>
        public async Task RecalculateBatchesAndRelatedAsync(int serviceOrderItemId)
        {
            int[] measurementBatchIds = await _uow.MeasurementBatchRepository.GetMeasurementBatchIdsAsync(serviceOrderItemId);
            await _measurementBatchService.UpdateMeasurementBatchesResultAsync(measurementBatchIds);
            await _mediator.Publish(new OrderItemRelatedResultsChangedEvent(serviceOrderItemId));
        }

        /// <summary>
        /// Saves the edited form, then, for batches flagged SaveAndDeleteEmpty, deletes their empty
        /// points and afterwards their empty sets, each through the company-scoped delete paths.
        /// The remaining points of the descriptor are recalculated without a technician update, the
        /// order item is marked limited on request, and every batch of the item has its result
        /// refreshed.
        /// </summary>
        public async Task UpdateMeasurementFormAsync(UpdateMeasurementFormDescriptor descriptor)
        {
            await _measurementService.UpdateMeasurementFormAsync(descriptor);

            // Only batches flagged SaveAndDeleteEmpty lose their empty points and sets; the others
            // keep them.
            int[] batchIdsWithSaveAndDeleteEmptyPoints = descriptor.MeasurementBatches
                .Where(item => item.SaveAndDeleteEmpty).Select(item => item.BatchId).ToArray();

            int[] emptyPoints =
                await _uow.MeasurementPointRepository.GetEmptyPointIdsAsync(batchIdsWithSaveAndDeleteEmptyPoints);

            await DeleteMeasurementPointAndRelatedAsync(emptyPoints);

            // Empty sets are read after the point deletion, so the sets emptied by that deletion
            // are included.
            int[] emptyMeasurementSetIds =
                await _uow.MeasurementSetRepository.GetEmptyMeasurementSetIdsByBatchAsync(batchIdsWithSaveAndDeleteEmptyPoints);

            await DeleteMeasurementSetAndRelatedAsync(emptyMeasurementSetIds);

            // Deleted points are removed from the recalculation list: descriptor points 5, 6 and 7
            // with point 6 empty leave 5 and 7; Distinct then drops ids repeated across batches.
            int[] measurementPointIds = descriptor.MeasurementBatches
                .SelectMany(batch => batch.MeasurementSets
                    .SelectMany(set => set.MeasurementPoints)
                    .Select(point => point.MeasurementPointId)
                    .Except(emptyPoints))
                .Distinct()
                .ToArray();

            if (descriptor.UpdateIsLimited)
            {
                await _serviceOrderItemService.UpdateIsLimitedAsync(descriptor.ServiceOrderItemId, true);
            }

            await _measurementService.RecalculateMeasurementsByPointsAsync(measurementPointIds, updateTechnician: false);
            // All batches of the order item are refreshed, not only those named in the descriptor.
            await RecalculateBatchesAndRelatedAsync(descriptor.ServiceOrderItemId);
        }
        /// <summary>
        /// Stores the entered readings on the model through the reading conversion rule. The
        /// entry of one reading sends all readings, so all are stored again.
        /// </summary>
        private Task SerializeSingleValuesAsync(IReadingEntryLogic readingEntryLogic, MeasurementModel measurementModel, MeasurementFormInfo measurementForm,
            string[] newValues, int reading, RoundingTypeParameters roundingTypeParameters, List<MeasurementCalculationParameterView> parameters)
        {
            return SerializeMultipleValuesAsync(readingEntryLogic, measurementModel, measurementForm, newValues, roundingTypeParameters, parameters);
        }

        /// <summary>
        /// Each reading is stored as "entered=converted" when the reading conversion rule gives a
        /// value, otherwise as entered; the decimal places are the most any entered reading has.
        /// </summary>
        private Task SerializeMultipleValuesAsync(IReadingEntryLogic readingEntryLogic, MeasurementModel measurementModel, MeasurementFormInfo measurementForm,
            string[] values, RoundingTypeParameters roundingTypeParameters, List<MeasurementCalculationParameterView> parameters)
        {
            // One interpreter is built from the rounding and calculation parameters and the form's
            // calculated expected value, then reused for every reading in this call.
            var interpreter = new MeasurementExpressionInterpreter(new MeasurementExpressionSettingBuilder(roundingTypeParameters, parameters)
                .SetCalculatedExpectedValue(measurementForm.CalculatedExpectedValue)
                .Build());

            // Validation sees the plain entered values with any earlier converted part left out;
            // the returned error list then also collects the empty-variable messages from the
            // loop.
            var errors = readingEntryLogic.Validate(values.Select(item => MeasurementValueUtil.GetValue(item, false)).ToArray());
            var texts = new string[values.Length];

            for (int index = 0; index < values.Length; index++)
            {
                string entered = MeasurementValueUtil.GetValue(values[index], false);
                // A blank entry is kept as an empty string so the positions of the other readings
                // stay unchanged.
                if (string.IsNullOrWhiteSpace(entered))
                {
                    texts[index] = string.Empty;
                    continue;
                }

                // Each entry is parsed on its own as one reading, and its first value, which may
                // be null, is what the conversion rule receives.
                double? value = readingEntryLogic.Deserialize(entered, 1).FirstOrDefault();
                InterpretExpressionResultView result = interpreter.InterpretExpression(measurementForm.ReadingConversionRule, value);
                // Names of variables the rule could not fill are added to the errors.
                if (result.EmptyVariables.IsNotNullOrWhiteSpace()) errors.Add(result.EmptyVariables);

                // Example: entered "10.5" with a rule giving 10.52 is stored as "10.5=10.52"; the
                // invariant culture keeps the decimal point a dot whatever the server's culture.
                // An unevaluated rule or a null result stores "10.5".
                texts[index] = result.Evaluated && result.Value.HasValue
                    ? $"{entered}={result.Value.Value.ToString(CultureInfo.InvariantCulture)}"
                    : entered;
            }

            measurementModel.Values = MeasurementValueUtil.ValuesToString(texts, measurementForm.Readings);
            // The largest decimal place count over the entered parts: "1.2" and "1.234=1.23" give
            // 3; Max over nullable values skips nulls and gives null when every entry is blank.
            measurementModel.ValuesDecimalPlaces = texts
                .Select(item => DoubleUtil.GetNullableDecimalPlacesCount(MeasurementValueUtil.GetValue(item, false)))
                .Max();
            // Duplicate messages are dropped and the rest joined by new lines; no errors stores
            // null.
            measurementModel.ValuesErrors = errors.Any() ? string.Join(Environment.NewLine, errors.Distinct()) : null;

            // All work is synchronous, so an already completed task is returned.
            return Task.CompletedTask;
        }
        /// <summary>
        /// Takes the given measurement tools (the reference standards list's ids) off the order
        /// item's points, as primary and as secondary tool, and off the item, in one save; the
        /// event then resets the points' ranges and removes the tools no point uses any more.
        /// </summary>
        public async Task DeleteReferenceStandardsAsync(int[] measurementToolIds, int serviceOrderItemId)
        {
            // Only tools of this order item are loaded, so ids belonging elsewhere are dropped;
            // the id list is rebuilt from what was found, and an empty result returns without any
            // change.
            List<MeasurementTool> measurementTools = await _uow.MeasurementToolRepository.GetMeasurementToolsAsync(
                new OrderItemMeasurementToolSpecification(serviceOrderItemId).And(new MeasurementToolByMeasurementToolsSpecification(measurementToolIds)));
            measurementToolIds = measurementTools.Select(item => item.Id).ToArray();
            if (!measurementToolIds.Any()) { return; }

            // Points of the item are matched when either their primary or their secondary tool is
            // one of the found tools.
            List<MeasurementPoint> measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(
                new OrderItemMeasurementPointSpecification(serviceOrderItemId).And(
                    new MeasurementPointsByPrimaryToolsSpecification(measurementToolIds).Or(new MeasurementPointsBySecondaryToolsSpecification(measurementToolIds))));

            foreach (MeasurementPoint measurementPoint in measurementPoints)
            {
                // Both tool slots are checked on their own, so a point holding found tools in both
                // loses both.
                if (measurementPoint.MeasurementToolId.HasValue && measurementToolIds.Contains(measurementPoint.MeasurementToolId.Value))
                {
                    measurementPoint.MeasurementToolId = null;
                }

                if (measurementPoint.MeasurementAdditionalToolId.HasValue && measurementToolIds.Contains(measurementPoint.MeasurementAdditionalToolId.Value))
                {
                    measurementPoint.MeasurementAdditionalToolId = null;
                }
            }

            // Removing the tools and clearing the point references are written by the same save.
            _uow.MeasurementToolRepository.RemoveRange(measurementTools);
            await _uow.CompleteAsync();
            // The event carries the ids of every point whose primary or secondary tool was
            // cleared.
            await _mediator.Publish(new ReferenceStandardsDeletedEvent(serviceOrderItemId, measurementPoints.Select(item => item.Id).Distinct().ToArray()));
        }
    }
}
