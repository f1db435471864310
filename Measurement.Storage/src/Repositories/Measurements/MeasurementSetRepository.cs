/*
 * Reads measurement-set data from the measurement database, mostly by projecting Entity Framework
 * queries into view and model types so that only the listed columns are selected. Queries on sets
 * start from the inherited Source. Queries rooted at points, tolerances, fields, tool ranges,
 * measurements and certifications go through the repositories exposed by the injected unit of
 * work, and one method sends hand-written SQL through the unit of work's QueryAsync. Methods take
 * a batch id, set id, point id or an array of ids. Single-row lookups mostly use
 * FirstOrDefaultAsync and give null or a default on no match; one uses FirstAsync. The only write
 * path is DeleteMeasurementSetsByBatchAsync, which hands loaded entities to the base class's
 * RemoveRange.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;
using Measurement.Storage.Repositories.Base;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib;
using Sydabex.Core.Shared.Models.Measurements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Measurement.Storage.Persistence.Context;
using MeasurementCommon.Domain.Models.Assets;
using Sydabex.Core.Lib.Measurements.DecimalPlaces;
using MeasurementCommon.Storage.Persistence.Uow;

namespace Measurement.Storage.Repositories.Measurements
{
	/// <summary>
	/// Repository for MeasurementSet entities. The base class supplies the context-backed Source
	/// query and RemoveRange. The unit of work lets a query here be rooted at another entity type
	/// when the data hangs off points, measurements or certifications rather than sets.
	/// </summary>
	public class MeasurementSetRepository : BaseMeasurementRepository<MeasurementSet>, IMeasurementSetRepository
	{
		/// <summary>
		/// Gives access to sibling repositories and to raw SQL. Some methods also reach set rows
		/// through _uow.MeasurementSetRepository rather than the inherited Source.
		/// </summary>
		private readonly IMeasurementUnitOfWork _uow;

		/// <summary>
		/// The context goes to the base class and the unit of work is only stored. Nothing is
		/// checked here, so a null unit of work surfaces only when a method that uses it runs.
		/// </summary>
		public MeasurementSetRepository(
			IMeasurementUnitOfWork uow,
			MeasurementDbContext context) : base(context) => _uow = uow;

		/// <summary>
		/// Example: one batch has two sets with mask 3 and one set with mask 0. SQL Distinct
		/// returns two rows, one with mask 3 and one with mask 0, and the in-memory filter keeps
		/// only the view with mask 3.
		/// </summary>
		public async Task<List<ConditionMaskView>> GetEnvironmentMaskViewsAsync(int[] serviceOrderItemIds)
		{
			// Gathers the environment masks of sets whose batch belongs to any of the given
			// service order items. An empty id array yields an empty list.
			var views = await Source
				.Where(item => serviceOrderItemIds.Contains(item.MeasurementBatch.ServiceOrderItemId))
				.Select(item => new ConditionMaskView
				{
					ServiceOrderItemId = item.MeasurementBatch.ServiceOrderItemId,
					MeasurementBatchId = item.MeasurementBatch.Id,
					BatchType = item.MeasurementBatch.BatchType,
					Mask = item.EnvironmentMask
				})
				.Distinct().ToListAsync();

			// The mask filter runs in memory after the query, so rows with a zero or negative mask
			// are still fetched and then discarded. Distinct is applied in SQL first, which means
			// each batch appears at most once per mask value.
			return views.Where(item => (int)item.Mask > 0).ToList();
		}

		/// <summary>
		/// FirstAsync throws when the point does not exist, unlike the other single-point lookups
		/// here, which return null or a default.
		/// </summary>
		public async Task<UpdateMeasurementsResultView> GetMeasurementSetResultViewByPointAsync(int measurementPointId)
		{
			// Rooted at the point table, so the set, batch and item id are reached by navigating
			// from the point. Because the result is a projection into a view type, no entities are
			// loaded.
			var result = await _uow.MeasurementPointRepository.Source
				.Where(item => item.Id == measurementPointId)
				.Select(item => new UpdateMeasurementsResultView
				{
					AllowManualPassFail = item.MeasurementSet.AllowManualPassFail,
					ServiceOrderItemId = item.MeasurementSet.MeasurementBatch.ServiceOrderItemId,
					MeasurementBatchId = item.MeasurementSet.MeasurementBatchId
				}).FirstAsync();

			return result;
		}

		/// <summary>
		/// Returns false both for a disabled tool and for an unknown set id.
		/// </summary>
		public async Task<bool> IsPrimaryToolEnabledAsync(int measurementSetId)
		{
			return await Source
				.Where(item => item.Id == measurementSetId)
				.Select(item => item.IsPrimaryToolEnabled)
				.FirstOrDefaultAsync();
		}

		/// <summary>
		/// Behaves like the primary-tool check. Selecting the bool before FirstOrDefaultAsync makes
		/// an unknown set id come back as false, the same as a disabled tool.
		/// </summary>
		public async Task<bool> IsSecondaryToolEnabledAsync(int measurementSetId)
		{
			return await Source
				.Where(item => item.Id == measurementSetId)
				.Select(item => item.IsSecondaryToolEnabled)
				.FirstOrDefaultAsync();
		}

		/// <summary>
		/// A batch with no sets gives an empty list. Two properties are renamed in the mapping:
		/// MeanConversionLogic is read from MeanValueConversionLogic, and
		/// IsAmbiguousPassFailEnabled from DisplayAmbiguousPassFail. A search for one name will
		/// miss the other.
		/// </summary>
		public Task<List<MeasurementSetModel>> GetMeasurementSetRelatedModelsAsync(int measurementBatchId)
		{
			// Sets are returned in display order so that form sections keep their configured
			// sequence. The received date is read through the batch's service order item.
			return Source
				.Where(item => item.MeasurementBatchId == measurementBatchId)
				.OrderBy(mSet => mSet.DisplayOrder)
				.Select(mSet => new MeasurementSetModel
				{
					Id = mSet.Id,
					FileContainerId = mSet.FileContainerId,
					ExcelFormName = mSet.ExcelFormName,
					EnvironmentMask = mSet.EnvironmentMask,
					DecimalPlaces = mSet.DecimalPlaces,
					DecimalPlacesLogic = mSet.DecimalPlacesLogic,
					SignificantFigures = mSet.SignificantFigures,
					MeasurementName = mSet.MeasurementName,
					Color = mSet.Color,
					IsAccredited = mSet.IsAccredited,
					AllowManualPassFail = mSet.AllowManualPassFail,
					UseExpectedValue = mSet.UseExpectedValue,
					UseBaseValue = mSet.UseBaseValue,
					CustomFieldsDescription = mSet.CustomFieldsDescription,
					AllowCustomFieldPassFail = mSet.AllowCustomFieldPassFail,
					CustomFieldResult = mSet.CustomFieldResult,
					GuardBandLogic = mSet.GuardBandLogic,
					ReadingEntryLogic = mSet.ReadingEntryLogic,
					ReadingEntryMath = mSet.ReadingEntryMath,
					DoubleSubstitutionSequence = mSet.DoubleSubstitutionSequence,
					ReadingRoundingType = mSet.ReadingRoundingType,
					NominalConversionLogic = mSet.NominalConversionLogic,
					NominalRoundingType = mSet.NominalRoundingType,
					SpecificationConversionLogic = mSet.SpecificationConversionLogic,
					SpecificationRoundingType = mSet.SpecificationRoundingType,
					MeanConversionLogic = mSet.MeanValueConversionLogic,
					MeanValueRoundingType = mSet.MeanValueRoundingType,
					SdValueConversionLogic = mSet.SdValueConversionLogic,
					SdValueRoundingType = mSet.SdValueRoundingType,
					CvValueConversionLogic = mSet.CvValueConversionLogic,
					CvValueRoundingType = mSet.CvValueRoundingType,
					TolConversionLogic = mSet.TolConversionLogic,
					TolRoundingType = mSet.TolRoundingType,
					TarConversionLogic = mSet.TarConversionLogic,
					TarRoundingType = mSet.TarRoundingType,
					TurConversionLogic = mSet.TurConversionLogic,
					TurRoundingType = mSet.TurRoundingType,
					AdjustmentThreshold = mSet.AdjustmentThreshold,
					RequireAdjustment = mSet.RequireAdjustment,
					IsManualEntryProhibited = mSet.IsManualEntryProhibited,
					IsPrimaryToolEnabled = mSet.IsPrimaryToolEnabled,
					IsSecondaryToolEnabled = mSet.IsSecondaryToolEnabled,
					IsReagentEnabled = mSet.IsReagentEnabled,
					DisplayMeasurementError = mSet.DisplayMeasurementError,
					DisplaySelectedSpecification = mSet.DisplaySelectedSpecification,
					DisplayMean = mSet.DisplayMean,
					DisplayMin = mSet.DisplayMin,
					DisplayMax = mSet.DisplayMax,
					DisplayCv = mSet.DisplayCv,
					DisplaySd = mSet.DisplaySd,
					DisplayTar = mSet.DisplayTar,
					DisplayTur = mSet.DisplayTur,
					DisplayMu = mSet.DisplayMu,
					DisplayCmc = mSet.DisplayCmc,
					DisplayTol = mSet.DisplayTol,
					DisplayRange = mSet.DisplayRange,
					DisplayDelta = mSet.DisplayDelta,
					AcceptableError = mSet.AcceptableError,
					AcceptableCv = mSet.AcceptableCv,
					SignificantOot = mSet.SignificantOot,
					AcceptableTur = mSet.AcceptableTur,
					AcceptableTar = mSet.AcceptableTar,
					AcceptableMin = mSet.AcceptableMin,
					AcceptableMax = mSet.AcceptableMax,
					ToolTypeId = mSet.ToolTypeId,
					TechniqueId = mSet.TechniqueId,
					MeasuredValueTitle = mSet.MeasuredValueTitle,
					ChannelTitle = mSet.ChannelTitle,
					SubtitlesToReadings = mSet.SubtitlesToReadings,
					IsAmbiguousPassFailEnabled = mSet.DisplayAmbiguousPassFail,
					MeanInSpec = mSet.MeanInSpec,
					CvInSpec = mSet.CvInSpec,
					SdInSpec = mSet.SdInSpec,
					DeltaInSpec = mSet.DeltaInSpec,
					RangeInSpec = mSet.RangeInSpec,
					AcclimationTime = mSet.AcclimationTime,
					ReceivedOn = mSet.MeasurementBatch.ServiceOrderItem.ReceivedOn,
					RepeatMeasurementAndCalculateHysteresis = mSet.RepeatMeasurementAndCalculateHysteresis,
					MeasurementPointOrder = mSet.MeasurementPointOrder,
					TrackEnvironmentConditionsSeparately = mSet.TrackEnvironmentConditionsSeparately,
                    Metadata = mSet.Metadata,
				})
				.ToListAsync();
		}

		/// <summary>
		/// One row comes back per point in the batch. CompletedOn is taken from the service order
		/// item, and every other column except the batch and item ids comes from the point row. The
		/// SQL has no ORDER BY, so row order is up to the database; callers that need display order
		/// must sort by DisplayOrder themselves.
		/// </summary>
		public Task<List<MeasurementPointRelatedView>> GetMeasurementPointRelatedViewsAsync(int measurementBatchId)
		{
			// Raw SQL through Dapper. The inner joins drop points whose set, batch or service
			// order item row is missing. The aliases give the not-taken columns the names the view
			// expects.
			var qry = @"SELECT 
	mp.Id 
	, mp.MeasurementSetId
	, mBatch.Id AS MeasurementBatchId
	, mBatch.ServiceOrderItemId
	, mp.ToleranceMinimum
	, mp.ToleranceMaximum
	, mp.ToleranceDecimalPlaces
	, mp.ToleranceErrors
	, mp.Resolution
	, mp.ResolutionCount

	, mp.Nominal
	, mp.NominalErrors
	, mp.DecimalPlaces
	, mp.ExpectedValue
	, mp.ExpectedValueRaw
	, mp.ExpectedValueDecimalPlaces
	, mp.BaseValue
	, mp.TestValue
	, mp.Precision
	, mp.SpecificationName
	, mp.UnitOfMeasure
	, mp.Readings
	, mp.IsForeign
	, mp.ChannelsType
	, mp.ToleranceType
	, mp.ToleranceUnit

	, mp.ToleranceMode
	, mp.PrecisionType
	, mp.ChannelCount
	, mp.ToolRangeSelected
	, mp.ToolSecondaryRangeSelected
	, mp.IsToolRangesAvailable
	, mp.IsSecondaryToolRangesAvailable
	, mp.ParameterId
	, mp.HideFromCertificate

	, mp.MeasurementNotTakenResult as NotTakenResult
	, mp.MeasurementNotTakenReason as NotTakenReason
	, mp.IsMultiTolerance
	, mp.MeasurementPointType
	, mp.HysteresisPoint
	, mp.LinkedMeasurementPointId
	, mp.DisplayOrder
	, soi.CompletedOn
	, mp.MeasurementToolId
	, mp.MeasurementAdditionalToolId
FROM MeasurementPoint mp 
join MeasurementSet mSet ON mp.MeasurementSetId = mSet.Id
join MeasurementBatch mBatch ON mSet.MeasurementBatchId = mBatch.Id
join ServiceOrderItem soi ON soi.Id = mBatch.ServiceOrderItemId
where mBatch.Id=@MeasurementBatchId";

			// The batch id is passed as a parameter and never concatenated into the SQL text.
			return _uow.QueryAsync<MeasurementPointRelatedView>(qry, new { MeasurementBatchId = measurementBatchId });
		}

		/// <summary>
		/// Minimum, Maximum, Precision and ResolutionCount come from the linked Tolerance row. The
		/// two Raw values and AccuracyClass come from the point-tolerance row itself. A point with
		/// several tolerances contributes one model per tolerance link.
		/// </summary>
		public Task<List<MeasurementPointToleranceModel>> GetMeasurementPointToleranceRelatedModelsAsync(int measurementBatchId)
		{
			// Tolerances are gathered for every point of every set in the batch. No order is
			// applied, so callers should order by evaluation order if it matters.
			var tolerances = _uow.MeasurementPointToleranceRepository.Source
				.Where(item => item.MeasurementPoint.MeasurementSet.MeasurementBatchId == measurementBatchId)
				.Select(item => new MeasurementPointToleranceModel
				{
					MeasurementPointId = item.MeasurementPointId,
					MeasurementPointToleranceId = item.Id,
					Precision = item.Tolerance.Precision,
					AccuracyClass = item.AccuracyClass,
					EvaluationOrder = item.EvaluationOrder,
					ResolutionCount = item.Tolerance.ResolutionCount,
					ToleranceMaximum = item.Tolerance.Maximum,
					ToleranceMinimum = item.Tolerance.Minimum,
					ToleranceMinimumRaw = item.MinimumRaw,
					ToleranceMaximumRaw = item.MaximumRaw
				}).ToListAsync();

			return tolerances;
		}

		/// <summary>
		/// Rows are chosen through the field's set, not its point, so the field's
		/// MeasurementPointId plays no part in which rows come back. No ordering is applied;
		/// DisplayOrder is carried so callers can sort.
		/// </summary>
		public Task<List<MeasurementFieldModel>> GetMeasurementFieldRelatedModelsAsync(int measurementBatchId)
		{
			var fields = _uow.MeasurementFieldRepository.Source
				.Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId)
				.Select(item => new MeasurementFieldModel
				{
					MeasurementFieldId = item.Id,
					MeasurementSetId = item.MeasurementSetId,
					MeasurementPointId = item.MeasurementPointId,
					IsRequired = item.IsRequired,
					Value = item.Value,
					OriginalValue = item.OriginalValue,
					LinkedAttribute = item.LinkedAttribute,
					DefaultValue = item.DefaultValue,
					LineBreakAfter = item.LineBreakAfter,
					Type = item.Type,
					Width = item.Width,
					Name = item.Name,
					Visibility = item.Visibility,
					ValidValues = item.ValidValues,
					FieldId = item.FieldId,
					DisplayOrder = item.DisplayOrder
				}).ToListAsync();

			return fields;
		}

		/// <summary>
		/// Returns one row per point-to-range link, so a point with several links appears several
		/// times. MeasurementToolType is copied onto each row so callers can separate them. The
		/// unit of measure is read two levels away, through the range's parameter.
		/// </summary>
		public Task<List<MeasurementPointToolRangeModel>> GetMeasurementPointToolRangeRelatedModelsAsync(int measurementBatchId)
		{
			var toolRanges = _uow.MeasurementPointToolRangeRepository.Source
				.Where(item => item.MeasurementPoint.MeasurementSet.MeasurementBatchId == measurementBatchId)
				.Select(mptr => new MeasurementPointToolRangeModel
				{
					MeasurementPointId = mptr.MeasurementPointId,
					MeasurementToolType = mptr.MeasurementToolType,
					ToolRangeId = mptr.ToolRangeId,
					ToolRangeTitle = mptr.ToolRange.RangeTitle,
					ToolRangeMin = mptr.ToolRange.RangeMin,
					ToolRangeMax = mptr.ToolRange.RangeMax,
					ToolRangeMode = mptr.ToolRange.RangeMode,
					UnitOfMeasure = mptr.ToolRange.Parameter.UnitOfMeasure
				}).ToListAsync();

			return toolRanges;
		}

		/// <summary>
		/// Filters on the measurement's own MeasurementBatchId column. The tolerance and tool-range
		/// queries above instead reach the batch through point and set. Every measurement row of
		/// the batch is returned unordered, whatever its channel or condition.
		/// </summary>
		public async Task<List<MeasurementModel>> GetMeasurementModelsAsync(int measurementBatchId)
		{
			var measureList = await _uow.MeasurementRepository.Source
				.Where(item => item.MeasurementBatchId == measurementBatchId)
				.Select(m => new MeasurementModel
				{
					Id =  m.Id,
					UpdatedBy =  m.UpdatedBy,
					UpdatedOn =  m.UpdatedOn,
					UpdatedById =  m.UpdatedById,
					AccuracyClass =  m.AccuracyClass,
					LabMU =  m.LabMU,
					MU =  m.MU,
					CV =  m.CV,
					CVRaw =  m.CVRaw,
					CVErrors =  m.CVErrors,
					CVDecimalPlaces =  m.CVDecimalPlaces,
					CMC =  m.CMC,
					CMCComments =  m.CMCComments,
					CalculatedUncertainty =  m.CalculatedUncertainty,
					DisplayUncertainty =  m.DisplayUncertainty,
					UncertaintyBudgetId =  m.UncertaintyBudgetId,
					Mean =  m.Mean,
					MeanRaw =  m.MeanRaw,
					MeanErrors =  m.MeanErrors,
					MeanDecimalPlaces =  m.MeanDecimalPlaces,
					Result =  m.Result,
					Hysteresis =  m.Hysteresis,
					SD =  m.SD,
					SDRaw =  m.SDRaw,
					SDErrors =  m.SDErrors,
					SDDecimalPlaces =  m.SDDecimalPlaces,
					Delta =  m.Delta,
					Range =  m.Range,
					TUR =  m.TUR,
					TURRaw =  m.TURRaw,
					TURErrors =  m.TURErrors,
					TURDecimalPlaces =  m.TURDecimalPlaces,
					TAR =  m.TAR,
					TARRaw =  m.TARRaw,
					TARErrors =  m.TARErrors,
					TARDecimalPlaces =  m.TARDecimalPlaces,
					MinValue =  m.MinValue,
					MaxValue =  m.MaxValue,
					Error =  m.Error,
					GuardBandMin =  m.GuardBandMin,
					GuardBandMax =  m.GuardBandMax,
					GuardBandIsValid =  m.GuardBandIsValid,
					GuardBandResult =  m.GuardBandResult,
					GuardBandString =  m.GuardBandString,
					UpdatedOnUtc =  m.UpdatedOnUtc,
					Values =  m.Values,
					ValuesErrors =  m.ValuesErrors,
					ValuesDecimalPlaces =  m.ValuesDecimalPlaces,
					MeasurementBatchId =  m.MeasurementBatchId,
					MeasurementPointId =  m.MeasurementPointId,
					ServiceOrderItemId =  m.ServiceOrderItemId,
					MeasurementConditionId =  m.MeasurementConditionId,
					Channel =  m.Channel,
					TOL =  m.TOL,
					TOLRaw =  m.TOLRaw,
					TOLErrors =  m.TOLErrors,
					TOLDecimalPlaces =  m.TOLDecimalPlaces,
				})
				.ToListAsync();

			return measureList;
		}

		/// <summary>
		/// Uses two round trips whatever the batch size. The first query projects the sets in
		/// display order, with the point count computed in SQL. The second fetches the batch's
		/// point views once, and they are grouped in memory. Example: 3 sets with 10 points cost
		/// two queries, not four.
		/// </summary>
		public async Task<List<MeasurementSetView>> GetMeasurementSetViewsByBatchAsync(int measurementBatchId)
		{
			var views = await _uow.MeasurementSetRepository.Source
				.Where(item => item.MeasurementBatchId == measurementBatchId)
				.OrderBy(item => item.DisplayOrder)
				.Select(item => new MeasurementSetView
				{
					Id = item.Id,
					MeasurementName = item.MeasurementName,
					ToolTypeId = item.ToolTypeId,
					DecimalPlaces = item.DecimalPlaces,
					DecimalPlacesLogic = item.DecimalPlacesLogic,
					SignificantFigures = item.SignificantFigures,
					UseBaseValue = item.UseBaseValue,
					UseExpectedValue = item.UseExpectedValue,
					IsAccredited = item.IsAccredited,
					MeanInSpec = item.MeanInSpec,
					CvInSpec = item.CvInSpec,
					SdInSpec = item.SdInSpec,
					DeltaInSpec = item.DeltaInSpec,
					RangeInSpec = item.RangeInSpec,
					CheckAmbiguousPF = item.DisplayAmbiguousPassFail,
					CustomFieldsDescription = item.CustomFieldsDescription,
					MeasurementPointsCount = item.MeasurementPoints.Count,
					EnvironmentMask = item.EnvironmentMask,
					ReadingRoundingType = item.ReadingRoundingType,
					TrackEnvironmentConditionsSeparately = item.TrackEnvironmentConditionsSeparately,
					Metadata = item.Metadata

				}).ToListAsync();

			// Each set carries its points, which the specification form and the standard's
			// application read.
			var points = await _uow.MeasurementRepository.GetMeasurementPointViewsAsync(measurementBatchId);
			// Each set scans the full point list, so the work grows with sets times points. A set
			// with no matching points gets an empty list, not null.
			views.ForEach(view => view.MeasurementPoints = points.Where(point => point.MeasurementSetId == view.Id).ToList());

			return views;
		}

		/// <summary>
		/// Finds sets under the given batches that have no points at all, for example to be removed
		/// afterwards.
		/// </summary>
		public async Task<int[]> GetEmptyMeasurementSetIdsByBatchAsync(int[] measurementBatchIds)
		{
			// An empty id array gives an empty result. The Count == 0 condition is evaluated in
			// the database, so no points are loaded.
			return await _uow.MeasurementSetRepository.Source
				.Where(item => measurementBatchIds.Contains(item.MeasurementBatchId))
				.Where(item => item.MeasurementPoints.Count == 0)
				.Select(item => item.Id)
				.ToArrayAsync();
		}

		/// <summary>
		/// Distinct collapses points that share a set, giving one entry per set and its decimal
		/// places.
		/// </summary>
		public async Task<List<DecimalPlacesView>> GetDecimalPlacesViewsByPointsAsync(IEnumerable<int> measurementPointIds)
		{
			// Example: points 11 and 12 belong to set 5 with 2 decimal places, and point 13
			// belongs to set 6. The result is two views: set 5 with 2, and set 6 with its own
			// value. Ids with no matching point are skipped silently.
			return await _uow.MeasurementPointRepository.Source
				.Where(item => measurementPointIds.Contains(item.Id))
				.Select(item => new DecimalPlacesView
				{
					DecimalPlaces = item.MeasurementSet.DecimalPlaces,
					MeasurementSetId = item.MeasurementSetId
				}).Distinct().ToListAsync();
		}

		/// <summary>
		/// Null means either that the set has no decimal places or that the point does not exist;
		/// the two cases look the same here.
		/// </summary>
		public async Task<int?> GetDecimalPlacesByPointAsync(int measurementPointId)
		{
			return await _uow.MeasurementPointRepository.Source
				.Where(item => item.Id == measurementPointId)
				.Select(item => item.MeasurementSet.DecimalPlaces)
				.FirstOrDefaultAsync();
		}

		/// <summary>
		/// Returns null for an unknown point. GetMeasurementSetResultViewByPointAsync throws in the
		/// same case, so the two single-point lookups need different handling by callers.
		/// </summary>
		public async Task<UpdateExpectedValueView> GetUpdateExpectedValueViewByPointAsync(int measurementPointId)
		{
			return await _uow.MeasurementPointRepository.Source
				.Where(item => item.Id == measurementPointId)
				.Select(item => new UpdateExpectedValueView
				{
					UseExpectedValue = item.MeasurementSet.UseExpectedValue,
					ServiceOrderItemId = item.MeasurementSet.MeasurementBatch.ServiceOrderItemId,
					MeasurementBatchId = item.MeasurementSet.MeasurementBatchId
				}).FirstOrDefaultAsync();
		}

		/// <summary>
		/// Keyed by set id and rooted at this repository's Source. The item id is read through the
		/// set's batch. The result is null when the set does not exist.
		/// </summary>
		public async Task<UpdateCustomFieldResultView> GetCustomFieldResultViewAsync(int measurementSetId)
		{
			return await Source
				.Where(item => item.Id == measurementSetId)
				.Select(item => new UpdateCustomFieldResultView
				{
					AllowCustomFieldPassFail = item.AllowCustomFieldPassFail,
					ServiceOrderItemId = item.MeasurementBatch.ServiceOrderItemId,
					MeasurementBatchId = item.MeasurementBatchId
				}).FirstOrDefaultAsync();
		}

		/// <summary>
		/// Gathers what ratio conversion needs for one measurement, including the set's conversion
		/// and rounding rule. Returns null when the measurement does not exist.
		/// </summary>
		public Task<TarConversionModel> GetTarConversionModelAsync(int measurementId)
		{
			// Everything is read in one projection starting from the measurement. AssetId comes
			// through the service order item's asset service record. The reference tool id is
			// taken from the point's MeasurementTool.
			return _uow.MeasurementRepository.Source
				.Where(item => item.Id == measurementId)
				.Select(item => new TarConversionModel
				{
					AssetId = item.ServiceOrderItem.AssetServiceRecord.AssetId,
					MeasurementPointId = item.MeasurementPointId,
					MeasurementBatchId = item.MeasurementBatchId,
					MeasurementSetId = item.MeasurementPoint.MeasurementSetId,

					ToolRangeId = item.MeasurementPoint.MeasurementPointToolRanges
					.Select(mptr => mptr.ToolRangeId).FirstOrDefault(),

					ReferenceStandardToolId = item.MeasurementPoint.MeasurementTool.ToolId,
					ReadingEntryLogic = item.MeasurementPoint.MeasurementSet.ReadingEntryLogic,
					ReadingEntryMath =  item.MeasurementPoint.MeasurementSet.ReadingEntryMath,
					ReadingCount = item.MeasurementPoint.Readings,
					Nominal = item.MeasurementPoint.Nominal,
					ExpectedValue = item.MeasurementPoint.ExpectedValue,
					UseExpectedValue = item.MeasurementPoint.MeasurementSet.UseExpectedValue,

					DecimalPlaces = item.MeasurementPoint.DecimalPlaces
						?? item.MeasurementPoint.MeasurementSet.DecimalPlaces,

					SignificantFigures = item.MeasurementPoint.MeasurementSet.SignificantFigures,

					TarConversionRule = new MeasurementConversionRule
					{
						ConversionLogic = item.MeasurementPoint.MeasurementSet.TarConversionLogic,
						RuleExpression = item.MeasurementPoint.MeasurementSet.TarRuleExpression,
						RoundingType = item.MeasurementPoint.MeasurementSet.TarRoundingType,
						RoundingMethod = item.MeasurementPoint.MeasurementSet.TarRoundingMethod,
						RoundingParameter = item.MeasurementPoint.MeasurementSet.TarRoundingParameter,
						RoundingShift = item.MeasurementPoint.MeasurementSet.TarRoundingShift
					}
				}).FirstOrDefaultAsync();
		}


		/// <summary>
		/// Returns whole set entities rather than projections, for callers that need every column.
		/// An empty id array gives an empty list.
		/// </summary>
		public async Task<List<MeasurementSet>> GetMeasurementSetsByBatchesAsync(int[] measurementBatchIds)
		{
			return await Source
				.Where(item => measurementBatchIds.Contains(item.MeasurementBatchId))
				.ToListAsync();
		}

		/// <summary>
		/// Matches sets through their batch's service order item, so all sets of all batches under
		/// those items are returned.
		/// </summary>
		public async Task<List<MeasurementSet>> GetMeasurementSetsByItemsAsync(int[] serviceOrderItemIds)
		{
			return await Source
				.Where(item => serviceOrderItemIds.Contains(item.MeasurementBatch.ServiceOrderItemId))
				.ToListAsync();
		}

		/// <summary>
		/// Unlike the overload below, ids are not limited to one batch.
		/// </summary>
		public async Task<List<MeasurementSet>> GetMeasurementSetsAsync(IEnumerable<int> measurementSetIds)
		{
			return await Source.Where(item => measurementSetIds.Contains(item.Id))
				.ToListAsync();
		}

		public async Task<List<MeasurementSet>> GetMeasurementSetsAsync(IEnumerable<int> measurementSetIds, int measurementBatchId)
		{
			// Restricts the sets to the given batch, so ids belonging to other batches are
			// ignored.
			return await Source.Where(item => measurementSetIds.Contains(item.Id))
				.Where(item => item.MeasurementBatchId == measurementBatchId)
				.ToListAsync();
		}

		/// <summary>
		/// Rooted at measurements, not points, and no Distinct is applied. A point with several
		/// measurements therefore yields repeated rows with the same tool, set and attribute name.
		/// The set's DecimalPlacesValue is returned as AttributeName.
		/// </summary>
		public async Task<List<MeasurementDecimalPlacesView>> GetToolAttributeDecimalPlacesByPointsAsync(int[] measurementPointIds)
		{
			// Measurements whose point has no tool, or a tool without a tool id, are excluded
			// before the cast, so the cast to int cannot meet a null. Only sets whose decimal
			// places come from a tool attribute are included.
			var views = await _uow.MeasurementRepository.Source
				.Where(item => item.MeasurementPoint.MeasurementTool.ToolId != null)
				.Where(item => measurementPointIds.Contains(item.MeasurementPointId))
				.Where(item => item.MeasurementPoint.MeasurementSet.DecimalPlacesLogic == DecimalPlacesLogic.ToolAttribute)
				.Select(item => new MeasurementDecimalPlacesView
				{
					ToolId = (int)item.MeasurementPoint.MeasurementTool.ToolId,
					MeasurementSetId = item.MeasurementPoint.MeasurementSet.Id,
					AttributeName = item.MeasurementPoint.MeasurementSet.DecimalPlacesValue
				}).ToListAsync();

			return views;
		}

		/// <summary>
		/// measurementSetId plays no part in the query; it is only stamped onto the result. The
		/// certification window is inclusive at both ends: with clientDate equal to ExpirationDate
		/// the certification still counts. Every matching capability is fetched and no order is
		/// applied, so when several match, which one is used is not fixed.
		/// </summary>
		public async Task<List<CmcView>> GetCmcViewsAsync(int measurementSetId, int parameterId, DateTime clientDate)
		{
			// Holds at most one view, so callers get either an empty list or a single entry.
			var entityViewModel = new List<CmcView>();

			// Only the first conditioned view for the parameter is used. When none matches the
			// client date, an empty list is returned rather than null.
			var cmcViewsResult = await this._uow.CertificationCapabilityRepository.Source
				.Where(item => item.ParameterId == parameterId)
				.Join(this._uow.CertificationRepository.Source.Where(item => item.InitialDate <= clientDate && clientDate <= item.ExpirationDate),
					capability => capability.CertificationId, certification => certification.Id, (capability, certification) => capability)
				.Select(item => new CmcView
				{
					CmcExpression = item.CmcExpression,
					CmcClarification = item.CmcClarification,
					CmcComment = item.CmcComment
				})
				.ToListAsync();

			var cmcView = cmcViewsResult.FirstOrDefault();

			if (cmcView != null)
			{
				// The projection cannot fill the set id because the query never touches the set,
				// so it is set here after the fact.
				cmcView.MeasurementSetId = measurementSetId;
				entityViewModel.Add(cmcView);
			}

			return entityViewModel;
		}

		/// <summary>
		/// clientLocalTime is copied into each view unchanged. No time comparison is made in this
		/// query, and a batch with no sets gives an empty list.
		/// </summary>
		public async Task<List<AcclimationRequirementsView>> GetAcclimationRequirementsViewsByBatchAsync(int measurementBatchId,
			DateTime clientLocalTime)
		{
			// Unlike the acclimation views further down, this keeps sets without an acclimation
			// time or a received date, so callers must handle nulls in both.
			var views = await Source
				.Where(item => item.MeasurementBatchId == measurementBatchId)
				.Select(item => new AcclimationRequirementsView
				{
					AcclimationTime = item.AcclimationTime,
					MeasurementSetName = item.MeasurementName,
					RecivedDate = item.MeasurementBatch.ServiceOrderItem.ReceivedOn,
					ClientLocalTime = clientLocalTime
				}).ToListAsync();

			return views;
		}

		/// <summary>
		/// Single-set form of the batch method above. It returns null for an unknown set, and
		/// AcclimationTime and RecivedDate may still be null on a found set.
		/// </summary>
		public async Task<AcclimationRequirementsView> GetAcclimationRequirementsViewAsync(int measurementSetId, 
			DateTime clientLocalTime)
		{
			var view = await Source
				.Where(item => item.Id == measurementSetId)
				.Select(item => new AcclimationRequirementsView
				{
					AcclimationTime = item.AcclimationTime,
					MeasurementSetName = item.MeasurementName,
					RecivedDate = item.MeasurementBatch.ServiceOrderItem.ReceivedOn,
					ClientLocalTime = clientLocalTime
				}).FirstOrDefaultAsync();

			return view;
		}

		/// <summary>
		/// clientLocalTime is only passed through into each view. Nothing in this query compares it
		/// with the received date.
		/// </summary>
		public async Task<List<MeasurementSetAcclimationView>> GetMeasurementSetAcclimationViewsAsync(int measurementBatchId, 
			DateTime clientLocalTime)
		{
			// Sets without an acclimation time and items not yet received are left out, which lets
			// the projection unwrap both nullable values without throwing.
			var views = await Source
				.Where(item => item.MeasurementBatchId == measurementBatchId)
				.Where(item => item.AcclimationTime != null)
				.Where(item => item.MeasurementBatch.ServiceOrderItem.ReceivedOn != null)
				.Select(item => new MeasurementSetAcclimationView
				{
					AcclimationTime = item.AcclimationTime.Value,
					MeasurementSetId = item.Id,
					ReceivedOn = item.MeasurementBatch.ServiceOrderItem.ReceivedOn.Value,
					ClientLocalTime = clientLocalTime
				}).ToListAsync();

			return views;
		}

		/// <summary>
		/// Ids of all sets in one batch, in no particular order. An unknown batch gives an empty
		/// array.
		/// </summary>
		public async Task<int[]> GetMeasurementSetsIdsByBatchAsync(int measurementBatchId)
		{
			return await Source
				.Where(item => item.MeasurementBatchId == measurementBatchId)
				.Select(item => item.Id)
				.ToArrayAsync();
		}

		/// <summary>
		/// An empty id array or an unknown company gives an empty list. The company filter goes
		/// through batch, item, service order and client vendor. A set is returned only when all of
		/// those rows exist.
		/// </summary>
		public Task<List<DeleteMeasurementSetView>> GetDeleteMeasurementSetViewsAsync(int[] measurementSetIds, int companyId)
		{
			// Only sets whose service order belongs to a client vendor of the given vendor company
			// are returned, so ids from another company are silently dropped rather than reported.
			// The result can therefore be shorter than the id list passed in.
			return Source
				.Where(item => measurementSetIds.Contains(item.Id))
				.Where(item => item.MeasurementBatch.ServiceOrderItem.ServiceOrder.ClientVendor.VendorCompanyId == companyId)
				.Select(item => new DeleteMeasurementSetView
				{
					ServiceOrderItemId = item.MeasurementBatch.ServiceOrderItemId,
					MeasurementBatchId = item.MeasurementBatchId,
					MeasurementSetId = item.Id
				}).ToListAsync();
		}

		/// <summary>
		/// Same selection as GetEmptyMeasurementSetIdsByBatchAsync without the empty-set condition.
		/// It returns the ids of every set in the given batches.
		/// </summary>
		public async Task<int[]> GetMeasurementSetIdsByBatchesAsync(int[] measurementBatchIds)
		{
			return await _uow.MeasurementSetRepository.Source
				.Where(item => measurementBatchIds.Contains(item.MeasurementBatchId))
				.Select(item => item.Id)
				.ToArrayAsync();
		}

		/// <summary>
		/// Loads every set of the given batches and marks them for removal. Nothing is written
		/// until the unit of work saves.
		/// </summary>
		public async Task DeleteMeasurementSetsByBatchAsync(int[] measurementBatchIds)
		{
			// Whole entities are loaded because RemoveRange works on instances, not ids. An empty
			// id array loads nothing and passes an empty list on.
			var range = await Source
				.Where(item => measurementBatchIds.Contains(item.MeasurementBatchId))
				.ToListAsync();
			this.RemoveRange(range);
		}

		/// <summary>
		/// Returns false when the set does not exist.
		/// </summary>
		public Task<bool> GetUseExpectedValueAsync(int measurementSetId)
		{
			return Source.Where(item => item.Id == measurementSetId)
				.Select(item => item.UseExpectedValue).FirstOrDefaultAsync();
		}
	}
}
