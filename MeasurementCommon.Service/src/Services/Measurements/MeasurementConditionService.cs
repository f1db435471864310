/*
 * Keeps measurement conditions and their factor values in step with a sandbox condition kept per
 * service order item, with recently used values, and with caller-supplied factor descriptors. Most
 * write methods load entities through the shared unit of work, change them in memory, then persist
 * everything with one CompleteAsync at the end, so an early return skips the save entirely.
 * Sandbox factors reach measurement conditions through UpdateFromSandbox or
 * UpdateMeasurementConditionFromSandbox. In most update paths
 * RecalculateMeasurementConditionFactors runs on the owning condition after its factors change and
 * before saving. A condition that several measurement points share is cloned for one point before
 * editing, so the other points keep their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.Conditions.Models;
using Sydabex.Core.Lib.Measurements.ReadingEntryLogics;
using Sydabex.Core.Lib.Measurements.Sandbox;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using MeasurementCommon.Domain.Models;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;
using MeasurementCommon.Storage.Specifications.Measurements;
using MeasurementCommon.Storage.Views;

namespace MeasurementCommon.Service.Services.Measurements
{
    /// <summary>
    /// Application service over measurement conditions; it holds no state of its own beyond the
    /// injected unit of work and mapper, so every call works only on what it loads.
    /// </summary>
    public sealed class MeasurementConditionService : IMeasurementConditionService
    {
        /// <summary>
        /// Shared unit of work: every repository call and the final CompleteAsync go through it, so
        /// entities loaded in one method are saved together.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        /// <summary>
        /// Used only to turn factor descriptors into override views in
        /// OverrideMeasurementConditionsAsync.
        /// </summary>
        private readonly IMapper _mapper;

        public MeasurementConditionService(IMeasurementUnitOfWork uow, IMapper mapper)
        {
            _uow = uow;
            _mapper = mapper;
        }

        #region Sandbox Condition Region

        /// <summary>
        /// Copies the sandbox into one measurement condition, but only while the measurement has an
        /// environment mask and no entered readings; each guard returns without saving.
        /// </summary>
        public async Task UpdateMeasurementConditionFromSandboxAsync(int measurementId, int serviceOrderItemId, int measurementConditionId, string values)
        {
            var readings = await _uow.MeasurementRepository.GetEnvironmentMaskReadingsViewAsync(measurementId);
            // A mask of NONE means the measurement records no environment, so there is nothing to
            // fill in.
            if (readings.EnvironmentMask == EnvironmentMask.NONE)
            {
                return;
            }

            // Splits the raw values string against the readings; if any entry is non-empty,
            // readings were already taken and the condition is left alone.
            if (MeasurementValueUtil.ValuesToStringArray(values, readings.Readings).AnyNotEmpty())
            {
                return;
            }

            var sandboxCondition = await _uow.MeasurementConditionRepository.GetSandboxConditionByItemAsync(
                serviceOrderItemId,
                true);
            if (sandboxCondition == null)
            {
                return;
            }

            var measurementCondition = await _uow.MeasurementConditionRepository.GetMeasurementConditionAsync(measurementConditionId, true);
            if (measurementCondition == null)
            {
                return;
            }

            // Both entities were loaded with the true flag, and the changes made here are
            // persisted by the CompleteAsync call.
            measurementCondition.UpdateFromSandbox(sandboxCondition);
            
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Fills only conditions of the point that were never modified (no LastModifiedOnUtc) from
        /// the sandbox, leaving edited conditions untouched.
        /// </summary>
        public async Task UpdateEmptyMeasurementConditionsFromSandboxAsync(int measurementPointId, int serviceOrderItemId)
        {
            var measurementConditions = await _uow.MeasurementConditionRepository.GetMeasurementConditionsByPointAsync(
                measurementPointId,
                true);

            var emptyConditions = measurementConditions.Where(condition => !condition.LastModifiedOnUtc.HasValue)
                    .ToList();

            if (!measurementConditions.Any())
            {
                return;
            }

            var sandboxCondition = await _uow.MeasurementConditionRepository.GetSandboxConditionByItemAsync(
                serviceOrderItemId,
                true);
            // Returns when the sandbox is missing or was never modified: for a null sandbox the
            // lifted negation yields null and the ?? turns it into true.
            if (!sandboxCondition?.LastModifiedOnUtc.HasValue ?? true)
            {
                return;
            }

            // If every condition already has a timestamp, this list is empty and the save below
            // writes nothing new.
            foreach(var emptyCondition in emptyConditions)
            {
                emptyCondition.UpdateFromSandbox(sandboxCondition);
            }
            await _uow.CompleteAsync();
        }

        public async Task<MeasurementConditionView> GetMeasurementConditionViewAsync(int measurementConditionId)
        {
            return await _uow.MeasurementConditionRepository.GetMeasurementConditionViewAsync(measurementConditionId);
        }

        public async Task<SandboxConditionView> GetSandboxConditionViewAsync(int serviceOrderItemId)
        {
            return await _uow.MeasurementConditionRepository.GetSandboxConditionViewAsync(serviceOrderItemId);
        }

        /// <summary>
        /// Projects only Id and LastModifiedOnUtc, and returns null when the item has no sandbox.
        /// </summary>
        public async Task<SandboxConditionStatusView> GetSandboxConditionStatusViewAsync(int serviceOrderItemId)
        {
            var sandboxCondition = await _uow.MeasurementConditionRepository.GetSandboxConditionViewAsync(serviceOrderItemId, condition => new
            {
                condition.Id,
                condition.LastModifiedOnUtc
            });

            if (sandboxCondition == null)
            {
                return null;
            }

            return new SandboxConditionStatusView
            {
                MeasurementConditionId = sandboxCondition.Id,
                Expired = MeasurementUtil.IsConditionExpired(sandboxCondition.LastModifiedOnUtc)
            };
        }

        /// <summary>
        /// Writes descriptor values into the matching factors of one condition, stamps the
        /// condition and the changed factors with the current UTC time, and recalculates before
        /// saving.
        /// </summary>
        public async Task UpdateMeasurementConditionAndRelatedAsync(
            int measurementConditionId,
            ICollection<ConditionFactorDescriptor> factorDescriptors)
        {
            var mCondition = await _uow.MeasurementConditionRepository.GetMeasurementConditionAsync(measurementConditionId, true);

            if (mCondition == null)
            {
                return;
            }

            mCondition.LastModifiedOnUtc = DateTime.UtcNow;
            foreach (var mConditionFactor in mCondition.MeasurementConditionFactors)
            {
                // Factors with no matching descriptor keep their values; if several descriptors
                // share a FactorId, the first one wins.
                var itemByFactor = factorDescriptors.FirstOrDefault(item => item.FactorId == mConditionFactor.FactorId);
                if (itemByFactor != null)
                {
                    mConditionFactor.FactorName = itemByFactor.FactorName;
                    mConditionFactor.FactorValue = itemByFactor.FactorValue;
                    mConditionFactor.Min = itemByFactor.Min;
                    mConditionFactor.Max = itemByFactor.Max;
                    mConditionFactor.FactorUom = itemByFactor.FactorUom;
                    mConditionFactor.ValidUom = itemByFactor.ValidUom;
                    mConditionFactor.ValidRangeMin = itemByFactor.ValidRangeMin;
                    mConditionFactor.ValidRangeMax = itemByFactor.ValidRangeMax;
                    mConditionFactor.LastModifiedOnUtc = DateTime.UtcNow;
                    // Fluctuation is recomputed only after Min and Max are copied, since it is
                    // derived from the factor's new values.
                    mConditionFactor.Fluctuation = mConditionFactor.CalculateFluctuation();
                }
            }
            // The condition-level recalculation runs after all factors are updated so it sees the
            // final set.
            mCondition.RecalculateMeasurementConditionFactors();

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Applies one set of overrides to every condition in a batch, refreshing each from the
        /// item's sandbox first.
        /// </summary>
        public async Task OverrideMeasurementConditionsAsync(int measurementBatchId, List<ConditionFactorDescriptor> descriptors)
        {
            var measurementConditions = await _uow.MeasurementConditionRepository.GetMeasurementConditionsByBatchesAsync(
                new[] { measurementBatchId },
                true);
            if (!measurementConditions.Any()) 
            {
                return;
            }       
            
            // The descriptors are mapped once and the same override list is applied to every
            // condition.
            var conditionFactorToOverrideView = _mapper.Map<List<ConditionFactorToOverrideView>>(descriptors);
            // The sandbox is looked up once, by the first condition's service order item, and used
            // for all conditions in the batch.
            var sandboxCondition = await _uow.MeasurementConditionRepository.GetSandboxConditionViewAsync(measurementConditions.First().ServiceOrderItemId);
            foreach (var mCondition in measurementConditions)
            {
                // Each condition is first refreshed from the sandbox, when one exists, and then
                // overridden, so the overrides win over sandbox values.
                if (sandboxCondition != null)
                {
                    mCondition.UpdateMeasurementConditionFromSandbox(sandboxCondition.ConditionFactorViews);
                }
                mCondition.OverrideMeasurementConditionFactors(conditionFactorToOverrideView);
                // Recalculation follows the override so derived factors reflect the overridden
                // values.
                mCondition.RecalculateMeasurementConditionFactors();
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Same pattern as the measurement-condition update but on the item's sandbox; Min, Max and
        /// Fluctuation are not copied or recomputed here.
        /// </summary>
        public async Task UpdateSandboxAndRelatedAsync(
            int serviceOrderItemId,
            ICollection<ConditionFactorDescriptor> factorDescriptors)
        {
            var measurementCondition = await _uow.MeasurementConditionRepository.GetSandboxConditionByItemAsync(
                serviceOrderItemId,
                true);

            if (measurementCondition == null)
            {
                return;
            }

            measurementCondition.LastModifiedOnUtc = DateTime.UtcNow;
            foreach (var sandboxFactor in measurementCondition.MeasurementConditionFactors)
            {
                // Factors without a descriptor keep their values; duplicate FactorIds resolve to
                // the first descriptor.
                var itemByFactor = factorDescriptors.FirstOrDefault(item => item.FactorId == sandboxFactor.FactorId);
                if (itemByFactor != null)
                {
                    sandboxFactor.FactorName = itemByFactor.FactorName;
                    sandboxFactor.FactorValue = itemByFactor.FactorValue;
                    sandboxFactor.FactorUom = itemByFactor.FactorUom;
                    sandboxFactor.ValidUom = itemByFactor.ValidUom;
                    sandboxFactor.ValidRangeMin = itemByFactor.ValidRangeMin;
                    sandboxFactor.ValidRangeMax = itemByFactor.ValidRangeMax;
                    sandboxFactor.LastModifiedOnUtc = DateTime.UtcNow;
                }
            }

            measurementCondition.RecalculateMeasurementConditionFactors();
            await _uow.CompleteAsync();
        }

        public async Task<List<ConditionFactorView>> GetSandboxConditionFactorViewsAsync(int serviceOrderItemId, IEnumerable<EnvironmentFactors> factors)
        {
            return await _uow.MeasurementConditionFactorRepository.GetSandboxConditionFactorViewsAsync(serviceOrderItemId, factors);
        }

        /// <summary>
        /// Copies stored environment factor values into the sandbox when they are at least as new
        /// as the sandbox factors, resolving the environment from the measurement when one is
        /// given, otherwise from the item.
        /// </summary>
        public async Task PreSelectSandboxConditionAsync(int serviceOrderItemId, int? measurementId = null)
        {
            var sandboxCondition = await _uow.MeasurementConditionRepository.GetSandboxConditionByItemAsync(serviceOrderItemId);
            if (sandboxCondition == null)
            {
                return;
            }

            int envId;
            if (!measurementId.HasValue)
            {
                envId = await _uow.EnvironmentRepository.GetEnvironmentIdByServiceOrderItemAsync(serviceOrderItemId);
            }
            else
            {
                envId = await _uow.EnvironmentRepository.GetEnvironmentIdByMeasurementAsync(measurementId.Value);
            }

            // An environment id of 0 is treated as no environment found, and nothing changes.
            if (envId == 0)
            {
                return;
            }

            var environmentFactors = await _uow.EnvironmentFactorRepository.GetEnvironmentFactorsByEnvironmentAsync(envId);
            if (environmentFactors.Empty())
            {
                return;
            }

            var factorIds = environmentFactors.Select(item => item.FactorId);
            var sandboxFactors = await _uow.MeasurementConditionFactorRepository.GetSandboxConditionFactorsAsync(
                serviceOrderItemId,
                factorIds);

            if (sandboxFactors.Empty())
            {
                return;
            }

            var hasChanges = false;

            foreach (var sandboxFactor in sandboxFactors)
            {
                var recentlyUsedFactorDescriptor = environmentFactors.FirstOrDefault(item => item.FactorId == sandboxFactor.FactorId);
                // Skips factors with no stored environment value and factors whose sandbox copy is
                // newer; for example a value updated earlier than the sandbox factor's last change
                // is not applied.
                if (recentlyUsedFactorDescriptor?.FactorValue == null ||
                        recentlyUsedFactorDescriptor.UpdatedOnUtc < sandboxFactor.LastModifiedOnUtc)
                {
                    continue;
                }

                sandboxFactor.Update(
                    recentlyUsedFactorDescriptor.FactorId,
                    recentlyUsedFactorDescriptor.FactorName,
                    recentlyUsedFactorDescriptor.FactorValue,
                    recentlyUsedFactorDescriptor.FactorUom,
                    recentlyUsedFactorDescriptor.ValidRangeMin ?? (decimal)EnvironmentFactorUtil.DefaultMin(recentlyUsedFactorDescriptor.FactorId),
                    recentlyUsedFactorDescriptor.ValidRangeMax ?? (decimal)EnvironmentFactorUtil.DefaultMax(recentlyUsedFactorDescriptor.FactorId));
                hasChanges = true;
            }

            // The sandbox timestamp and recalculation are only touched when at least one factor
            // was updated, so an unchanged sandbox does not look freshly modified.
            if (!hasChanges)
            {
                return;
            }

            sandboxCondition.LastModifiedOnUtc = DateTime.UtcNow;
            sandboxCondition.RecalculateMeasurementConditionFactors();
            await _uow.CompleteAsync();
        }

        #endregion

        #region Load Measurement Condition Region

        /// <summary>
        /// Pushes recently used factor values into the sandbox for factors that have both a value
        /// and a timestamp, skipping calculated factors and any whose sandbox copy is newer.
        /// </summary>
        public async Task UpdateSandboxConditionFromRecentlyUsedAsync(
            int serviceOrderItemId,
            ICollection<RecentlyUsedFactorDescriptor> recentlyFactors)
        {
            if (recentlyFactors == null || recentlyFactors.Empty())
            {
                return;
            }

            // Only descriptors with a value and a timestamp decide which sandbox factors are
            // fetched.
            var recentlyFactorIds = recentlyFactors
                .Where(item => item.FactorValue.HasValue)
                .Where(item => item.LastModifiedOnUtc.HasValue)
                .Select(item => item.FactorId)
                .ToArray();

            if (recentlyFactorIds.Empty())
            {
                return;
            }

            var sandboxCondition = await _uow.MeasurementConditionRepository.GetSandboxConditionByItemAsync(serviceOrderItemId);

            if (sandboxCondition == null)
            {
                return;
            }

            var sandboxFactors = await _uow.MeasurementConditionFactorRepository
                .GetSandboxConditionFactorsAsync(serviceOrderItemId, recentlyFactorIds);

            if (sandboxFactors.Empty())
            {
                return;
            }

            var hasChanges = false;
            // Starts at the current time, then takes the timestamp of each applied descriptor, so
            // it ends as the timestamp of the last factor applied in iteration order, not
            // necessarily the newest.
            DateTime? lastModifiedOnUtc = DateTime.UtcNow;

            foreach (var sandboxFactor in sandboxFactors)
            {
                var recentlyUsedFactorDescriptor = recentlyFactors.FirstOrDefault(item => item.FactorId == sandboxFactor.FactorId);
                // Calculated factors are derived by the recalculation below and never take a
                // stored value.
                if (sandboxFactor.IsCalculated || recentlyUsedFactorDescriptor == null)
                {
                    continue;
                }

                // If the sandbox factor has no timestamp the lifted comparison is false, so the
                // recently used value is applied.
                if (recentlyUsedFactorDescriptor.LastModifiedOnUtc < sandboxFactor.LastModifiedOnUtc)
                {
                    continue;
                }

                // The literal lowercases to "kpa", so a lowercase unit is rewritten to its
                // mixed-case spelling and the sandbox factor's valid units are set to the pressure
                // list; this writes into the caller's descriptor object.
                if (recentlyUsedFactorDescriptor.FactorUom == "kPa".ToLower())
                {
                    recentlyUsedFactorDescriptor.FactorUom = "kPa";
                    sandboxFactor.ValidUom = "mbar|kPa|Pa|hPa";
                }

                if (recentlyUsedFactorDescriptor.FactorUom == "hPa".ToLower())
                {
                    recentlyUsedFactorDescriptor.FactorUom = "hPa";
                    sandboxFactor.ValidUom = "mbar|kPa|Pa|hPa";
                }

                if (recentlyUsedFactorDescriptor.FactorUom == "Pa".ToLower())
                {
                    recentlyUsedFactorDescriptor.FactorUom = "Pa";
                    sandboxFactor.ValidUom = "mbar|kPa|Pa|hPa";
                }

                sandboxFactor.UpdateFactor(recentlyUsedFactorDescriptor.FactorValue, recentlyUsedFactorDescriptor.FactorUom);
                // The factor takes the descriptor's own timestamp rather than the current time, so
                // later comparisons against that descriptor stay consistent.
                sandboxFactor.UpdateLastModifiedOnUtc(recentlyUsedFactorDescriptor.LastModifiedOnUtc);

                lastModifiedOnUtc = recentlyUsedFactorDescriptor.LastModifiedOnUtc;
                hasChanges = true;
            }

            if (!hasChanges)
            {
                return;
            }

            sandboxCondition.LastModifiedOnUtc = lastModifiedOnUtc;
            sandboxCondition.RecalculateMeasurementConditionFactors();
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Updates the condition in place when this point is its only user, otherwise clones it
        /// with its factors, points this point's measurements at the clone and writes the
        /// descriptors into the cloned factors.
        /// </summary>
        public async Task UpsertMeasurementConditionAndRelatedAsync(
           int measurementConditionId,
           int measurementPointId,
           ICollection<ConditionFactorDescriptor> conditionFactorDescriptors)
        {
            var measurementPointIds = await _uow.MeasurementRepository.GetMeasurementPointIdsByConditionIdAsync(measurementConditionId);
            // For example point ids [7] with point 7 update in place, while [7, 9] or a null
            // result take the cloning path.
            if (measurementPointIds != null && measurementPointIds.Length == 1
                && measurementPointIds.Contains(measurementPointId))
            {
                await UpdateMeasurementConditionAndRelatedAsync(measurementConditionId, conditionFactorDescriptors);
                return;
            }

            var mCondition = await _uow.MeasurementConditionRepository.GetMeasurementConditionAsync(measurementConditionId, true);
            var clonedMeasurementCondition = mCondition.CloneProperties(true);
            // ResetId makes the clone insert as a new row instead of overwriting the shared
            // condition.
            clonedMeasurementCondition.ResetId();
            clonedMeasurementCondition.LastModifiedOnUtc = DateTime.UtcNow;

            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(
                new MeasurementInMeasurementPointSpecification(measurementPointId));
            foreach (var measurement in measurements)
            {
                // Only measurements of this point move to the clone; other points keep the
                // original condition.
                measurement.MeasurementCondition = clonedMeasurementCondition;
            }

            var clonedMeasurementConditionFactor = mCondition.MeasurementConditionFactors
                .Select(item => item.CloneProperties(true))
                .ToList();

            // The cloned factors are linked to the clone and given the descriptor values before
            // being added.
            clonedMeasurementConditionFactor.CopyFactorsData(clonedMeasurementCondition, conditionFactorDescriptors.ToList());
            clonedMeasurementConditionFactor.UpdateLastModifiedOnUtc();

            _uow.MeasurementConditionRepository.Add(clonedMeasurementCondition);
            _uow.MeasurementConditionFactorRepository.AddRange(clonedMeasurementConditionFactor);
            // Recalculation runs after the clone and its factors are added, just before saving.
            clonedMeasurementCondition.RecalculateMeasurementConditionFactors();

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Returns the condition id this point should use: the given id when the point is its sole
        /// user, otherwise the id of a fresh clone carrying the current stored factor values.
        /// </summary>
        public async Task<int> UpsertMeasurementConditionAndRelatedAsync(int measurementConditionId, int measurementPointId)
        {
            var measurementPointIds = await _uow.MeasurementRepository.GetMeasurementPointIdsByConditionIdAsync(measurementConditionId);
            if (measurementPointIds != null && measurementPointIds.Length == 1
                && measurementPointIds.Contains(measurementPointId))
            {
                return measurementConditionId;
            }

            var mCondition = await _uow.MeasurementConditionRepository.GetMeasurementConditionAsync(measurementConditionId, true);
            var clonedMeasurementCondition = mCondition.CloneProperties(true);
            clonedMeasurementCondition.ResetId();
            clonedMeasurementCondition.LastModifiedOnUtc = DateTime.UtcNow;

            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(
                new MeasurementInMeasurementPointSpecification(measurementPointId));
            foreach (var measurement in measurements)
            {
                // The old condition id is cleared before assigning the clone, so the measurement
                // is tied to the new condition.
                measurement.ResetMeasurementConditionId();
                measurement.MeasurementCondition = clonedMeasurementCondition;
            }

            var clonedMeasurementConditionFactor = mCondition.MeasurementConditionFactors
                .Select(item => item.CloneProperties(true))
                .ToList();

            var currentMeasurementConditionFactors = await _uow.MeasurementConditionFactorRepository.GetMeasurementConditionFactorsAsync(
                new []{ measurementConditionId });

            // Rebuilds descriptors from the stored factors so the clone keeps today's values
            // rather than caller input.
            var conditionFactorDescriptors = currentMeasurementConditionFactors
                .Select(item => new ConditionFactorDescriptor
                {
                    FactorId = item.FactorId,
                    FactorName = item.FactorName,
                    FactorUom = item.FactorUom,
                    FactorValue = item.FactorValue,
                    ValidUom = item.ValidUom,
                    ValidRangeMax = item.ValidRangeMax,
                    ValidRangeMin = item.ValidRangeMin,
                    LastModifiedOnUtc = item.LastModifiedOnUtc
                }).ToList();

            clonedMeasurementConditionFactor.CopyFactorsData(clonedMeasurementCondition, conditionFactorDescriptors);

            _uow.MeasurementConditionRepository.Add(clonedMeasurementCondition);
            _uow.MeasurementConditionFactorRepository.AddRange(clonedMeasurementConditionFactor);
            clonedMeasurementCondition.RecalculateMeasurementConditionFactors();

            await _uow.CompleteAsync();

            // The id is read only after CompleteAsync, so it is taken after the clone has been
            // saved.
            return clonedMeasurementCondition.Id;
        }

        /// <summary>
        /// Clears every condition of the point and each of its factor values, then saves once.
        /// </summary>
        public async Task ResetMeasurementConditionsByPointAsync(int measurementPointId)
        {
            var measurementConditions = await _uow.MeasurementConditionRepository.GetMeasurementConditionsByPointAsync(measurementPointId, true);
            foreach (var measurementCondition in measurementConditions)
            {
                measurementCondition.Reset();
                foreach (var measurementConditionFactor in measurementCondition.MeasurementConditionFactors)
                {
                    measurementConditionFactor.ResetValue();
                }
            }
            
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Same reset as by point, but for all conditions of one batch.
        /// </summary>
        public async Task ResetMeasurementConditionsByBatchAsync(int measurementBatchId)
        {
            var measurementConditions = await _uow.MeasurementConditionRepository.GetMeasurementConditionsByBatchesAsync(
                new[] { measurementBatchId },
                true);

            foreach (var measurementCondition in measurementConditions)
            {
                measurementCondition.Reset();
                foreach (var measurementConditionFactor in measurementCondition.MeasurementConditionFactors)
                {
                    measurementConditionFactor.ResetValue();
                }
            }

            await _uow.CompleteAsync();
        }

        #endregion

        #region Create Measurement Condition Region

        public async Task UpsertSandboxConditionAndRelatedAsync(int serviceOrderItemId, IList<EnvironmentMask> environmentMasks)
        {
            // Si no tiene ningun environment mask o 
            // si existe environment mask y todo los valores de NONE
            // No insertar
            if (!environmentMasks.Any() || environmentMasks.IsEnvironmentLess())
            {
                return;
            }

            // Converts the masks to the factor ids the sandbox should hold.
            var environmentFactor = environmentMasks.ToEnvironmentFactors();
            var sandboxCondition = await _uow.MeasurementConditionRepository.GetSandboxConditionByItemAsync(serviceOrderItemId);
            if (sandboxCondition == null)
            {
                // With no sandbox yet, one is created for the item and all mask factors are added
                // to it.
                sandboxCondition = MeasurementCondition.CreateForSandBox(serviceOrderItemId);
                _uow.MeasurementConditionRepository.Add(sandboxCondition);
            }
            else
            {
                var currentEnvFactors = await _uow.MeasurementConditionFactorRepository.GetFactorsAsync(sandboxCondition.Id);
                // Except removes factors the sandbox already has and also collapses duplicates, so
                // repeated calls with the same masks add nothing.
                environmentFactor = environmentFactor.Except(currentEnvFactors).ToList();  
            }

            var measurementConditionFactors = environmentFactor
                .Select(factorId => MeasurementConditionFactor.Create(factorId, sandboxCondition))
                .ToList();

            _uow.MeasurementConditionFactorRepository.AddRange(measurementConditionFactors);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Creates a condition for the item with one blank factor per mask factor, or returns null
        /// when the mask yields no factors.
        /// </summary>
        public async Task<int?> CreateMeasurementConditionAsync(int serviceOrderItemId, EnvironmentMask environmentMask)
        {
            var environmentFactor = environmentMask.ToEnvironmentFactors();
            if (!environmentFactor.Any())
            {
                return null;
            }

            var mCondition = new MeasurementCondition { ServiceOrderItemId = serviceOrderItemId };
            // Each factor starts with no value and no timestamp, taking default range, unit and
            // allowed units for its id.
            var measurementConditionFactors = environmentFactor.Select(factorId => new MeasurementConditionFactor
            {
                FactorId = factorId,
                IsCalculated = factorId.IsCalculated(),
                ValidRangeMin = (decimal)factorId.DefaultMin(),
                ValidRangeMax = (decimal)factorId.DefaultMax(),
                FactorUom = factorId.DefaultUom(),
                ValidUom = factorId.DefaultUoms(),
                MeasurementCondition = mCondition,
                LastModifiedOnUtc = null
            }).ToList();

            await _uow.MeasurementConditionRepository.CreateMeasurementConditionAsync(mCondition, measurementConditionFactors);

            // The id is read after the repository create call, so it is the value the condition
            // holds once that call returns.
            return mCondition.Id;
        }

        #endregion
    }
}
