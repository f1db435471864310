/*
 * Queries measurement points with Entity Framework Core for the rest of the measurement workflow,
 * and hands the points of given batches to the inherited RemoveRange. Most methods start from the
 * inherited Source of points and filter through the chain from point to set, batch, service order
 * item and order. The others start from the unit of work's measurement, set or batch repository
 * when the answer comes from those rows. Results are tracked entities, id arrays, or flat views
 * projected inside the SQL select. The only state besides the base context is the unit of work,
 * and each method runs one awaited query. Because all methods share one context, callers must
 * await each call before starting the next.
 */
using MeasurementCommon.Domain.Models.Assets;
using MeasurementCommon.Storage;
using MeasurementCommon.Storage.Extensions;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Views.ExpectedValue;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using Sydabex.Core.Lib.Enums;
using Measurement.Storage.Persistence.Context;
using MeasurementCommon.Domain.Models.Orders;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Model;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Lib.Measurements.Tar;
using TarMeasurementFormModel = Sydabex.Core.Lib.Measurements.Tar.MeasurementFormModel;

namespace Measurement.Storage.Repositories.Measurements
{
    /// <summary>
    /// Repository for MeasurementPoint rows; the generic base supplies Source and RemoveRange.
    /// </summary>
    public class MeasurementPointRepository : BaseMeasurementRepository<MeasurementPoint>, IMeasurementPointRepository
    {
        /// <summary>
        /// Unit of work used to reach sibling repositories, so a query can start from measurements,
        /// sets or batches and end on points.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        public MeasurementPointRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// For each requested set, picks the point with the highest DisplayOrder, so there is at
        /// most one donor per set. Sets with no points yield null in the projection, and the second
        /// Where drops them. Example: set 7 with points at orders 1, 2 and 5, plus an empty set 9,
        /// returns only the order-5 point of set 7. Repeated ids don't multiply results because
        /// they only feed Contains.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetSuitableMeasurementPointDonorsAsync(IEnumerable<int> measurementSetIds)
        {
            return await _uow.MeasurementSetRepository.Source.Where(item => measurementSetIds.Contains(item.Id)).Select(item => item.MeasurementPoints.OrderByDescending(mPoint => mPoint.DisplayOrder).FirstOrDefault()).Where(item => item != null).ToListAsync();
        }

        /// <summary>
        /// Returns null when the id matches no point; otherwise the tracked point plus the batch
        /// and order item ids reached through its set.
        /// </summary>
        public async Task<RetakeMeasurementView> GetRetakeMeasurementViewAsync(int measurementPointId)
        {
            return await Source
                .Where(item => item.Id == measurementPointId)
                .Select(item => new RetakeMeasurementView()
                {
                    MeasurementPoint = item,
                    ServiceOrderItemId = item.MeasurementSet.MeasurementBatch.ServiceOrderItemId,
                    MeasurementBatchId = item.MeasurementSet.MeasurementBatchId
                })
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Starts from the measurement and follows its navigation back to the point; null when no
        /// measurement has that id.
        /// </summary>
        public async Task<MeasurementPoint> GetMeasurementPointByMeasurementAsync(int measurementId)
        {
            return await _uow.MeasurementRepository.Source.Where(item => item.Id == measurementId).Select(item => item.MeasurementPoint).FirstOrDefaultAsync();
        }

        /// <summary>
        /// True unless at least one listed point belongs to an order whose client-vendor link has
        /// the company as neither vendor nor client. Ids that match no point are ignored, so an
        /// empty array or unknown ids give true. Example: company 4 with one point on an order
        /// where it is vendor and one where it is client gives true.
        /// </summary>
        public async Task<bool> IsMeasurementPointsValidAsync(int companyId, int[] measurementPointIds)
        {
            return !await Source.Where(item => measurementPointIds.Contains(item.Id))
                .AnyAsync(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrder.ClientVendor.VendorCompanyId != companyId && item.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrder.ClientVendor.ClientCompanyId != companyId);
        }

        /// <summary>
        /// Ids of every point in any set of the batch; an empty array when the batch has none.
        /// </summary>
        public async Task<int[]> GetMeasurementPointIdsByBatchAsync(int measurementBatchId)
        {
            return await Source
                .Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId)
                .Select(item => item.Id)
                .ToArrayAsync();
        }

        /// <summary>
        /// Same as the batch lookup above, narrowed to points whose Nominal is still null.
        /// </summary>
        public async Task<int[]> GetMeasurementPointIdsWithoutNominalByBatchAsync(int measurementBatchId)
        {
            return await Source
                .Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId)
                .Where(item => item.Nominal == null)
                .Select(item => item.Id)
                .ToArrayAsync();
        }

        /// <summary>
        /// Always filters by id; only the optional tolerance include depends on the flag.
        /// </summary>
        public Task<List<MeasurementPoint>> GetMeasurementPointsAsync(IEnumerable<int> measurementPointIds, bool includeMultiTolerances = false, bool includeToolRanges = false)
        {
            var source = Source.Where(item => measurementPointIds.Contains(item.Id));
            if (includeMultiTolerances)
            {
                source = source.Include(item => item.MeasurementPointTolerances);
            }

            // Tool ranges are loaded with the returned points on every call through this path.
            source = source.Include(item => item.MeasurementPointToolRanges);

            return source.ToListAsync();
        }

        /// <summary>
        /// Keeps only the listed points that measure the given parameter, so the result can be
        /// shorter than the id list.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetMeasurementPointsAsync(IEnumerable<int> measurementPointIds, int parameterId)
        {
            return await Source.Where(item => measurementPointIds.Contains(item.Id))
                .Where(item => item.ParameterId == parameterId)
                .ToListAsync();
        }

        /// <summary>
        /// Only a company that is the vendor on the order matches here; a client company gets an
        /// empty list. Distinct collapses identical rows.
        /// </summary>
        public async Task<List<DeleteMeasurementPointView>> GetDeleteMeasurementPointViewAsync(int[] measurementPointIds, int companyId)
        {
            return await Source.Where(item => measurementPointIds.Contains(item.Id)).Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrder.ClientVendor.VendorCompanyId == companyId)
              .Select(item => new DeleteMeasurementPointView()
              {
                  ServiceOrderItemId = item.MeasurementSet.MeasurementBatch.ServiceOrderItemId,
                  MeasurementBatchId = item.MeasurementSet.MeasurementBatchId,
                  MeasurementPointId = item.Id
              })
              .Distinct()
              .ToListAsync();
        }

        /// <summary>
        /// A point qualifies when any of its tool-range links points to one of the given tools.
        /// Distinct keeps each point once even when several of its ranges match.
        /// </summary>
        public async Task<int[]> GetMeasurementPointIdsByToolsAsync(int serviceOrderItemId, int[] toolIds)
        {
            return await Source.Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItemId == serviceOrderItemId)
                .Where(item => item.MeasurementPointToolRanges.Where(mptr => toolIds.Contains(mptr.ToolRange.ToolId)).Select(mptr => mptr.ToolRange.ToolId).Any())
                .Select(item => item.Id)
                .Distinct()
                .ToArrayAsync();
        }

        /// <summary>
        /// Reads from measurements, not points. No ordering is applied, so the info comes from
        /// whichever matching measurement row the database returns first. The result is null when
        /// no point of the set has a measurement.
        /// </summary>
        public async Task<MeasurementFormInfo> GetFirstMeasurementFormInfoBySetAsync(int measurementSetId)
        {
            var measurementPointsIds = await _uow.MeasurementRepository.Source.Where(item => item.MeasurementPoint.MeasurementSetId == measurementSetId).SelectMeasurementFormInfo().FirstOrDefaultAsync();

            return measurementPointsIds;
        }

        public async Task<List<MeasurementPoint>> GetMeasurementPointsByItemsAsync(IEnumerable<int> serviceOrderItemIds)
        {
            return await Source.Where(item => serviceOrderItemIds.Contains(item.MeasurementSet.MeasurementBatch.ServiceOrderItemId)).ToListAsync();
        }

        /// <summary>
        /// Reports the batch and order item of the first matching point only, assuming all ids
        /// share one batch. FirstAsync throws InvalidOperationException when nothing matches,
        /// including for an empty array.
        /// </summary>
        public async Task<BatchItemView> GetBatchItemViewAsync(int[] measurementPointIds)
        {
            return await Source.Where(item => measurementPointIds.Contains(item.Id)).Select(item => new BatchItemView()
            {
                MeasurementBatchId = item.MeasurementSet.MeasurementBatchId,
                ServiceOrderItemId = item.MeasurementSet.MeasurementBatch.ServiceOrderItemId
            })
                .FirstAsync();
        }

        /// <summary>
        /// Returns null when the point does not exist. The tool range taken is the first linked one
        /// in database order. The nominal conversion and rounding settings are copied from the
        /// point's set into one rule.
        /// </summary>
        public Task<Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models.ExpectedValueConversionModel> GetExpectedValueConversionModelAsync(int measurementPointId)
        {
            return Source.Where(item => item.Id == measurementPointId).Select(item => new Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models.ExpectedValueConversionModel()
            {
                AssetId = item.MeasurementSet.MeasurementBatch.ServiceOrderItem.AssetServiceRecord.AssetId,
                MeasurementPointId = item.Id,
                MeasurementBatchId = item.MeasurementSet.MeasurementBatchId,
                MeasurementSetId = item.MeasurementSetId,
                ToolRangeId = item.MeasurementPointToolRanges.Select(mptr => mptr.ToolRangeId).FirstOrDefault(),
                ReferenceStandardToolId = item.MeasurementTool.ToolId,
                ReadingEntryLogic = item.MeasurementSet.ReadingEntryLogic,
                ReadingCount = item.Readings,
                ExpectedValueConversionRule = new MeasurementConversionRule()
                {
                    ConversionLogic = item.MeasurementSet.NominalConversionLogic,
                    RuleExpression = item.MeasurementSet.NominalRuleExpression,
                    RoundingType = item.MeasurementSet.NominalRoundingType,
                    RoundingMethod = item.MeasurementSet.NominalRoundingMethod,
                    RoundingParameter = item.MeasurementSet.NominalRoundingParameter,
                    RoundingShift = item.MeasurementSet.NominalRoundingShift,
                }
            })
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns bare ids, so nothing is loaded into the context.
        /// </summary>
        public Task<int[]> GetMeasurementPointIdsByBatchesAsync(int[] measurementBatchIds)
        {
            return Source.Where(item => measurementBatchIds.Contains(item.MeasurementSet.MeasurementBatchId)).Select(item => item.Id).ToArrayAsync();
        }

        /// <summary>
        /// The points have to be loaded into memory first because RemoveRange receives entity
        /// instances, not ids.
        /// </summary>
        public async Task DeleteMeasurementPointsByBatchAsync(int[] measurementBatchIds)
        {
            var measurementPoints = await Source.Where(item => measurementBatchIds.Contains(item.MeasurementSet.MeasurementBatchId)).ToListAsync();
            RemoveRange(measurementPoints);
        }

        /// <summary>
        /// Follows the point to its parameter; null both for an unknown point and for a parameter
        /// with no scale factor.
        /// </summary>
        public Task<decimal?> GetParameterConversionScaleFactorAsync(int measurementPointId)
        {
            return Source.Where(item => item.Id == measurementPointId).Select(item => item.Parameter.ConversionScaleFactor).FirstOrDefaultAsync();
        }

        /// <summary>
        /// One parameter id per point, so repeats stay when several points share a parameter.
        /// </summary>
        public Task<List<int>> GetMeasurementParameterIdsAsync(int serviceOrderItemId)
        {
            return Source.Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItemId == serviceOrderItemId).Select(item => item.ParameterId).ToListAsync();
        }

        /// <summary>
        /// The point's own decimal places win; the set's value is used only when the point's is
        /// null. Example: point null and set 3 gives 3; point 2 and set 3 gives 2.
        /// </summary>
        public Task<int?> GetDecimalPlacesWithFallbackToSetAsync(int measurementPointId)
        {
            return Source.Where(item => item.Id == measurementPointId).Select(item => item.DecimalPlaces ?? item.MeasurementSet.DecimalPlaces).FirstOrDefaultAsync();
        }

        /// <summary>
        /// The set is loaded only when asked for; otherwise the point's MeasurementSet navigation
        /// is left as the query returns it.
        /// </summary>
        public Task<MeasurementPoint> GetMeasurementPointAsync(int measurementPointId, bool includeMeasurementSet = false)
        {
            var source = Source.Where(item => item.Id == measurementPointId);
            if (includeMeasurementSet)
            {
                source = source.Include(item => item.MeasurementSet);
            }

            return source.FirstOrDefaultAsync();
        }

        /// <summary>
        /// The return type is a non-nullable int, so a missing point gives 0 instead of null.
        /// </summary>
        public Task<int> GetAssetIdByPointAsync(int measurementPointId)
        {
            return Source.Where(item => item.Id == measurementPointId).Select(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItem.AssetServiceRecord.AssetId).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Distinct keeps each point once if the specification's expression spans joined rows.
        /// </summary>
        public Task<List<MeasurementPoint>> GetMeasurementPointsAsync(Specification<MeasurementPoint> specification)
        {
            return Source.Where(specification.ToExpression()).Distinct().ToListAsync();
        }

        /// <summary>
        /// First point satisfying the specification, or null.
        /// </summary>
        public Task<MeasurementPoint> GetAsync(Specification<MeasurementPoint> specification)
        {
            return Source.Where(specification.ToExpression()).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns 0 when the point does not exist.
        /// </summary>
        public Task<int> GetServiceOrderItemIdAsync(int measurementPointId)
        {
            return Source.Where(item => item.Id == measurementPointId).Select(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItemId).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Builds the form info from the measurement repository's single-entity source. FirstAsync
        /// throws when the measurement id is unknown.
        /// </summary>
        public async Task<MeasurementFormInfo> GetMeasurementFormInfoByMeasurementAsync(int measurementId)
        {
            return await _uow.MeasurementRepository.GetEntityAsSource(measurementId).SelectMeasurementFormInfo().FirstAsync();
        }

        /// <summary>
        /// Uses the point's first measurement in database order and throws when the point has no
        /// measurements.
        /// </summary>
        public async Task<MeasurementFormInfo> GetMeasurementFormInfoByPointAsync(int measurementPointId)
        {
            return await _uow.MeasurementRepository.Source.Where(item => item.MeasurementPointId == measurementPointId).SelectMeasurementFormInfo().FirstAsync();
        }

        /// <summary>
        /// One entry per measurement, not per point, so a point with several measurements appears
        /// several times and a point with none is absent.
        /// </summary>
        public async Task<List<MeasurementFormInfo>> GetMeasurementFormInfoByPointsAsync(int[] measurementPointIds)
        {
            return await _uow.MeasurementRepository.Source.Where(item => measurementPointIds.Contains(item.MeasurementPointId)).SelectMeasurementFormInfo().ToListAsync();
        }

        /// <summary>
        /// Tracked points of the batch with their set and tool ranges loaded, ready for in-memory
        /// edits.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetMeasurementPointsByBatchAsync(int measurementBatchId)
        {
            return await Source
                .Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId).Include(item => item.MeasurementSet).Include(item => item.MeasurementPointToolRanges)
                .ToListAsync();
        }

        /// <summary>
        /// Flat pairs of point id and channel count; no entities are returned.
        /// </summary>
        public async Task<List<MeasurementPointChannelView>> GetMeasurementPointChannelViewsAsync(int measurementBatchId)
        {
            return await Source
                .Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId)
                .Select(item => new MeasurementPointChannelView()
                {
                    MeasurementPointId = item.Id,
                    ChannelCount = item.ChannelCount
                })
                .ToListAsync();
        }

        /// <summary>
        /// Multi-batch form of the batch lookup, without includes.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetMeasurementPointsByBatchesAsync(int[] measurementBatchIds)
        {
            return await Source.Where(item => measurementBatchIds.Contains(item.MeasurementSet.MeasurementBatchId)).ToListAsync();
        }

        /// <summary>
        /// Pairs each point with its set's two expected-value flags, so callers need not load the
        /// set.
        /// </summary>
        public async Task<List<ExpectedValuePointView>> GetPointsUseExpectedValueAsync(IEnumerable<int> measurementPointIds)
        {
            return await Source.Where(item => measurementPointIds.Contains(item.Id)).Include(item => item.MeasurementPointToolRanges).Select(item => new ExpectedValuePointView() { MeasurementPoint = item, UseExpectedValue = item.MeasurementSet.UseExpectedValue, SetExpectedValueFromTool = item.MeasurementSet.SetExpectedValueFromTool }).ToListAsync();
        }

        /// <summary>
        /// Accuracy rows for the main tool's ranges.
        /// </summary>
        public async Task<List<MeasurementPointToolAccuracyView>> GetToolAccuracyViewByPointAsync(int measurementPointId)
        {
            return await GetToolAccuracyViewByPointAndTypeAsync(measurementPointId, MeasurementToolType.Tool);
        }
        /// <summary>
        /// Accuracy rows for the secondary tool's ranges.
        /// </summary>
        public async Task<List<MeasurementPointToolAccuracyView>> GetTool2AccuracyViewByPointAsync(int measurementPointId)
        {
            return await GetToolAccuracyViewByPointAndTypeAsync(measurementPointId, MeasurementToolType.Tool2);
        }

        /// <summary>
        /// Shared query for both tool kinds. The result is empty when the point's matching
        /// range-selected flag is false.
        /// </summary>
        private Task<List<MeasurementPointToolAccuracyView>> GetToolAccuracyViewByPointAndTypeAsync(int measurementPointId, MeasurementToolType measurementToolType)
        {
            var sourceQuery = Source.Where(item => item.Id == measurementPointId);

            // The main tool is gated by ToolRangeSelected; every other tool type uses
            // ToolSecondaryRangeSelected.
            if (measurementToolType == MeasurementToolType.Tool)
            {
                sourceQuery = sourceQuery.Where(item => item.ToolRangeSelected);
            }
            else
            {
                sourceQuery = sourceQuery.Where(item => item.ToolSecondaryRangeSelected);
            }

            // SelectMany flattens the point into its range links, keeping only those whose tool
            // type has the same numeric value as the requested one. The cast to int compares the
            // two enum values by number.
            return sourceQuery
                .SelectMany(item => item.MeasurementPointToolRanges.Where(mptr => (int)mptr.MeasurementToolType == (int)measurementToolType))
                .Select(item => new MeasurementPointToolAccuracyView()
                {
                    ToolToleranceMin = item.ToolTolerance.Minimum,
                    ToolToleranceMax = item.ToolTolerance.Maximum,
                    ToolResolution = item.ToolResolution,
                    ToolToleranceType = item.ToolToleranceType,
                    ToolToleranceMode = item.ToolToleranceMode,
                    ToolToleranceUnit = item.ToolToleranceUnit,
                    ToolResolutionCount = item.ToolTolerance.ResolutionCount,
                    ToolUncertainty = item.ToolUncertainty
                })
                .ToListAsync();
        }

        /// <summary>
        /// Unlike the accuracy query, this returns the uncertainty of every linked range regardless
        /// of tool type. It returns an empty array when ToolRangeSelected is false.
        /// </summary>
        public Task<decimal?[]> GetToolUncertaintyAsync(int measurementPointId)
        {
            return Source.Where(item => item.Id == measurementPointId)
                .Where(item => item.ToolRangeSelected)
                .SelectMany(item => item.MeasurementPointToolRanges)
                .Select(item => item.ToolUncertainty)
                .ToArrayAsync();
        }

        /// <summary>
        /// Resolution of the first linked range in database order; null when the range is not
        /// selected or there are no links.
        /// </summary>
        public Task<decimal?> GetToolResolutionAsync(int measurementPointId)
        {
            return Source.Where(item => item.Id == measurementPointId)
                .Where(item => item.ToolRangeSelected)
                .SelectMany(item => item.MeasurementPointToolRanges)
                .Select(item => item.ToolResolution)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Goes from the measurement to its point's MuParameters string; null if the measurement is
        /// unknown.
        /// </summary>
        public async Task<string> GetMuParametersByMeasurementAsync(int measurementId)
        {
            return await _uow.MeasurementRepository.Source.Where(item => item.Id == measurementId).Select(item => item.MeasurementPoint.MuParameters).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Counting ids lets the database return only the number.
        /// </summary>
        public async Task<int> GetMeasurementPointCountByBatchAsync(int measurementBatchId)
        {
            return await Source.Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId).Select(item => item.Id).CountAsync();
        }

        /// <summary>
        /// Picks points still missing either the main or the additional measurement tool, with the
        /// values a tool preselection step reads, such as tool type, nominal and expected value.
        /// </summary>
        public async Task<List<MeasurementToolPreselectionView>> GetMeasurementToolPreselectionViewsAsync(int measurementBatchId)
        {
            return await Source.Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId).Where(item => item.MeasurementToolId == null || item.MeasurementAdditionalToolId == null).Select(item => new MeasurementToolPreselectionView()
            {
                MeasurementPoint = item,
                ParameterId = item.ParameterId,
                ToolTypeId = item.MeasurementSet.ToolTypeId,
                Nominal = item.Nominal,
                ExpectedValue = item.ExpectedValue,
                UseExpectedValue = item.MeasurementSet.UseExpectedValue,
                MeasurementSetId = item.MeasurementSet.Id,
            })
            .ToListAsync();
        }

        /// <summary>
        /// Same filter as the preselection query, with a narrower view of set, parameter and tool
        /// type.
        /// </summary>
        public Task<List<MeasurementWithoutToolView>> GetMeasurementParameterViewsByBatchAsync(int measurementBatchId)
        {
            return Source.Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId)
                .Where(item => item.MeasurementToolId == null || item.MeasurementAdditionalToolId == null)
                .Select(item => new MeasurementWithoutToolView() { MeasurementPoint = item, MeasurementSetId = item.MeasurementSetId, ParameterId = item.ParameterId, ToolTypeId = item.MeasurementSet.ToolTypeId })
                .ToListAsync();
        }

        /// <summary>
        /// Like the expected-value conversion model, but it carries a second rule built from the
        /// set's specification settings as well as the nominal one.
        /// </summary>
        public async Task<List<Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models.SpecificationConversionModel>> GetSpecificationConversionModelsAsync(IEnumerable<int> measurementPointIds)
        {
            return await Source.Where(item => measurementPointIds.Contains(item.Id)).Select(item => new SpecificationConversionModel()
            {
                AssetId = item.MeasurementSet.MeasurementBatch.ServiceOrderItem.AssetServiceRecord.AssetId,
                MeasurementPointId = item.Id,
                MeasurementBatchId = item.MeasurementSet.MeasurementBatchId,
                MeasurementSetId = item.MeasurementSetId,
                UseExpectedValue = item.MeasurementSet.UseExpectedValue,
                ToolRangeId = item.MeasurementPointToolRanges.Select(mptr => mptr.ToolRangeId).FirstOrDefault(),
                ReferenceStandardToolId = item.MeasurementTool.ToolId,
                ReadingEntryLogic = item.MeasurementSet.ReadingEntryLogic,
                ReadingCount = item.Readings,
                DecimalPlaces = item.MeasurementSet.DecimalPlacesLogic == DecimalPlacesLogic.Tool ? item.DecimalPlaces ?? item.MeasurementSet.DecimalPlaces : item.MeasurementSet.DecimalPlaces,
                CalculatedExpectedValueConversionRule = new MeasurementConversionRule()
                {
                    ConversionLogic = item.MeasurementSet.NominalConversionLogic,
                    RuleExpression = item.MeasurementSet.NominalRuleExpression,
                    RoundingType = item.MeasurementSet.NominalRoundingType,
                    RoundingMethod = item.MeasurementSet.NominalRoundingMethod,
                    RoundingParameter = item.MeasurementSet.NominalRoundingParameter,
                    RoundingShift = item.MeasurementSet.NominalRoundingShift,
                },
                SpecificationConversionRule = new MeasurementConversionRule()
                {
                    ConversionLogic = item.MeasurementSet.SpecificationConversionLogic,
                    RuleExpression = item.MeasurementSet.SpecificationRuleExpression,
                    RoundingType = item.MeasurementSet.SpecificationRoundingType,
                    RoundingMethod = item.MeasurementSet.SpecificationRoundingMethod,
                    RoundingParameter = item.MeasurementSet.SpecificationRoundingParameter,
                    RoundingShift = item.MeasurementSet.SpecificationRoundingShift,
                }
            })
                .ToListAsync();
        }

        /// <summary>
        /// Points of the batch with the same tool type as the set, minus one excluded point, with
        /// set and batch loaded.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetMeasurementPointsByBatchAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId)
        {
            return await Source.Include(item => item.MeasurementSet).Include(item => item.MeasurementSet.MeasurementBatch).Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId).Where(item => item.Id != excludeMeasurementPointId).Where(item => item.MeasurementSet.ToolTypeId == toolTypeId).ToListAsync();
        }
        /// <summary>
        /// Same as the batch variant but limited to a single set.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetMeasurementPointsBySetAsync(int measurementSetId, int excludeMeasurementPointId, int toolTypeId)
        {
            return await Source.Include(item => item.MeasurementSet).Include(item => item.MeasurementSet.MeasurementBatch).Where(item => item.MeasurementSetId == measurementSetId).Where(item => item.MeasurementSet.ToolTypeId == toolTypeId).Where(item => item.Id != excludeMeasurementPointId).ToListAsync();
        }

        /// <summary>
        /// Scope is the whole service order, limited to batches commenced by the employee. A point
        /// counts as empty when every measurement's Values is null or blank after trimming. A point
        /// with no measurements also qualifies, because All is true over an empty collection.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetEmptyMeasurementPointsByOrderAsync(int serviceOrderId, int excludeMeasurementPointId, int toolTypeId, int employeeId)
        {
            return await Source.Include(item => item.MeasurementSet).Include(item => item.MeasurementSet.MeasurementBatch).Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrderId == serviceOrderId).Where(item => item.Id != excludeMeasurementPointId).Where(item => item.MeasurementSet.ToolTypeId == toolTypeId).Where(item => item.MeasurementSet.MeasurementBatch.CommencedById == employeeId).Where(item => item.Measurements.All(measurement => measurement.Values == null || measurement.Values.Trim() == string.Empty)).ToListAsync();
        }
        /// <summary>
        /// Same emptiness and employee rules, scoped to one order item.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetEmptyMeasurementPointsByOrderItemAsync(int serviceOrderItemId, int excludeMeasurementPointId, int toolTypeId, int employeeId)
        {
            return await Source.Include(item => item.MeasurementSet).Include(item => item.MeasurementSet.MeasurementBatch).Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItemId == serviceOrderItemId).Where(item => item.Id != excludeMeasurementPointId).Where(item => item.MeasurementSet.ToolTypeId == toolTypeId).Where(item => item.MeasurementSet.MeasurementBatch.CommencedById == employeeId).Where(item => item.Measurements.All(measurement => measurement.Values == null || measurement.Values.Trim() == string.Empty)).ToListAsync();
        }

        /// <summary>
        /// Starts from measurements tagged with the batch, so only points that have at least one
        /// measurement can be returned. Distinct removes the repeats that several measurements per
        /// point produce. The includes come after the projection so they apply to the returned
        /// points.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetRelatedMeasurementPointsWithoutMeasurementToolAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId)
        {
            return await _uow.MeasurementRepository.Source
                .Where(item => item.MeasurementBatchId == measurementBatchId)
                .Where(item => item.MeasurementPointId != excludeMeasurementPointId)
                .Select(item => item.MeasurementPoint)
                .Where(item => item.MeasurementToolId == null)
                .Where(item => item.MeasurementSet.ToolTypeId == toolTypeId)
                .Distinct()
                .Include(item => item.MeasurementSet)
                .Include(item => item.MeasurementSet.MeasurementBatch)
                .ToListAsync();
        }

        /// <summary>
        /// Unlike the main-tool variant, this starts from points through their set's batch, so
        /// points without measurements are included too.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetRelatedMeasurementPointsWithoutMeasurementAdditionalToolAsync(int measurementBatchId, int excludeMeasurementPointId, int toolTypeId)
        {
            return await Source.Include(item => item.MeasurementSet).Include(item => item.MeasurementSet.MeasurementBatch).
                Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId)
                .Where(item => item.MeasurementAdditionalToolId == null).Where(item => item.Id != excludeMeasurementPointId).Where(item => item.MeasurementSet.ToolTypeId == toolTypeId).ToListAsync();
        }

        /// <summary>
        /// Looked up through the point's main measurement tool, not through its tool-range links.
        /// </summary>
        public async Task<List<MeasurementPoint>> GetMeasurementPointsByBatchAndToolAsync(int measurementBatchId, int toolId)
        {
            // Tracked load of the batch's points whose main measurement tool is the given tool.
            return await Source.Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId).Where(item => item.MeasurementTool.ToolId == toolId).ToListAsync();
        }

        /// <summary>
        /// The ToolId &gt; 0 test drops points whose main tool id is null or not positive, which
        /// makes the cast to int below succeed for every row.
        /// </summary>
        public async Task<List<TarMeasurementFormModel>> GetTarMeasurementFormsAsync(int[] measurementPointIds)
        {
            return await Source.Where(item => measurementPointIds.Contains(item.Id)).Where(item => item.MeasurementTool.ToolId > 0)
                .Select(item => new TarMeasurementFormModel()
                {
                    ToolId = (int)item.MeasurementTool.ToolId,
                    ProductId = item.MeasurementTool.Tool.Asset.ProductId,
                    ToleranceMinimum = item.ToleranceMinimumRaw,
                    ToleranceMaximum = item.ToleranceMaximumRaw,
                    Resolution = item.Resolution,
                    ResolutionCount = item.Tolerance.ResolutionCount,
                    ToleranceType = item.ToleranceType,
                    ToleranceMode = item.ToleranceMode,
                    ToleranceUnit = item.ToleranceUnit,
                    OriginalExpectedValue = item.OriginalExpectedValue,
                    NominalRaw = item.NominalRaw,
                    UseExpectedValue = item.MeasurementSet.UseExpectedValue,
                    MeasurementPointId = item.Id,
                    ToolRangeSelected = item.ToolRangeSelected,
                    ToolFormModels = item.MeasurementPointToolRanges.Select(mptr => new TarMeasurementFormModel.ToolFormModel()
                    {
                        ToolResolution = mptr.ToolResolution,
                        ToolToleranceMin = mptr.ToolTolerance.Minimum,
                        ToolToleranceMax = mptr.ToolTolerance.Maximum,
                        ToolResolutionCount = mptr.ToolTolerance.ResolutionCount,
                        ToolToleranceType = mptr.ToolToleranceType
                    })
                    .ToList()
                })
                .ToListAsync();
        }

        /// <summary>
        /// Lightweight nominal and expected-value view per point, including the set's
        /// UseExpectedValue flag.
        /// </summary>
        public async Task<List<MeasurementCommon.Storage.Repositories.Measurements.Views.ExpectedValue.ExpectedValueView>> GetExpectedValueViewsAsync(int[] measurementPointIds)
        {
            return await Source.Where(item => measurementPointIds.Contains(item.Id)).Select(item => new ExpectedValueView()
            {
                MeasurementPointId = item.Id,
                ParameterId = item.ParameterId,
                Nominal = item.Nominal,
                ExpectedValue = item.ExpectedValue,
                UseExpectedValue = item.MeasurementSet.UseExpectedValue
            })
                .ToListAsync();
        }

        /// <summary>
        /// Points that use the given measurement tool row as their main tool.
        /// </summary>
        public async Task<int[]> GetMeasurementPointIdsByMeasurementToolIdAsync(int measurementToolId)
        {
            return await Source.Where(item => item.MeasurementToolId == measurementToolId).Select(item => item.Id).ToArrayAsync();
        }

        /// <summary>
        /// Points that use the given measurement tool row as their additional tool; the parameter
        /// name is shared with the main-tool lookup.
        /// </summary>
        public async Task<int[]> GetMeasurementPointIdsByMeasurementAdditionalToolIdAsync(int measurementToolId)
        {
            return await Source.Where(item => item.MeasurementAdditionalToolId == measurementToolId).Select(item => item.Id).ToArrayAsync();
        }

        public async Task<int[]> GetMeasurementPointIdsBySetAsync(int measurementSetId)
        {
            return await Source.Where(item => item.MeasurementSetId == measurementSetId).Select(item => item.Id).ToArrayAsync();
        }

        /// <summary>
        /// Reads the tool id from the first matching point only, assuming the listed points share a
        /// tool. The result is null when there is no match or the chosen tool is absent.
        /// </summary>
        public Task<int?> GetToolIdAsync(int[] measurementPointIds, MeasurementToolType measurementToolType)
        {
            var source = Source.Where(item => measurementPointIds.Contains(item.Id));

            // The main tool is read for Tool; any other type reads the additional tool.
            if (measurementToolType == MeasurementToolType.Tool)
            {
                return source.Select(item => item.MeasurementTool.ToolId).FirstOrDefaultAsync();
            }
            else
            {
                return source.Select(item => item.MeasurementAdditionalTool.ToolId).FirstOrDefaultAsync();
            }
        }

        /// <summary>
        /// Walks batch, then sets, then points. A point counts as empty only if it has no Nominal,
        /// no ExpectedValue and every measurement's Values is null or exactly empty; whitespace is
        /// not trimmed here. A point with no measurements passes the measurement test.
        /// </summary>
        public async Task<int[]> GetEmptyPointIdsAsync(int[] measurementBatchIds)
        {
            return await _uow.MeasurementBatchRepository.Source.Where(item => measurementBatchIds.Contains(item.Id)).SelectMany(item => item.MeasurementSets.SelectMany(mSet => mSet.MeasurementPoints.Where(mPoint => mPoint.Measurements.All(measurement => measurement.Values == null || measurement.Values == string.Empty)).Where(mPoint => mPoint.Nominal == null).Where(mPoint => mPoint.ExpectedValue == null))).Select(mPoint => mPoint.Id).ToArrayAsync();
        }
    }
}
