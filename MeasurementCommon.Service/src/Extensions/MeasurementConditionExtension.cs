/*
 * Changes a measurement condition's factors in place. Sandbox views are copied in at most once,
 * while override views replace value, unit and range whenever they are applied. Calculated factors
 * are recomputed from the factors flagged as calculation inputs. Both update paths match a factor
 * to the first view with the same FactorId and leave unmatched factors unchanged. Recalculation
 * reads the input values as they are when it runs, so overrides count only if applied before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.Conditions.Models;
using Sydabex.Core.Lib.Measurements.Conditions.Utils;
using Sydabex.Core.Lib.Measurements.Sandbox;
using Sydabex.Core.Lib.Utils;
using MeasurementCommon.Domain.Models.Measurements;

namespace MeasurementCommon.Service.Extensions
{
    /// <summary>
    /// Extension class for Measurement Condition methods.
    /// </summary>
    public static class MeasurementConditionExtension
    {
        #region Extensions

        /// <summary>
        /// It calculates conditions factors.
        /// </summary>
        /// <param name="measurementCondition">MeasurementCondition</param>
        /// <returns>Condition Factor List</returns>
        private static IEnumerable<MeasurementConditionFactor> GetCalculatedConditionFactors(this MeasurementCondition measurementCondition)
        {
            // ToList fixes the set before the caller's loop assigns values. The items are still
            // the condition's own factor objects, so writing FactorValue changes the condition
            // itself.
            return measurementCondition.MeasurementConditionFactors.Where(item => item.IsCalculated).Distinct().ToList();
        }

        /// <summary>
        /// It gets factor models that are used to calculate factors.
        /// </summary>
        /// <param name="measurementCondition">MeasurementCondition</param>
        /// <returns>Condition Factor Model List</returns>
        private static List<ConditionFactorModel> GetFactorModelsAreUsedToCalculateFactors(this MeasurementCondition measurementCondition)
        {
            // Builds new models holding the input factors' current value, id and unit. Distinct
            // drops duplicates only as far as ConditionFactorModel's equality defines them.
            return measurementCondition
                .MeasurementConditionFactors.Where(item => EnvironmentFactorUtil.IsUsedToCalculateFactors(item.FactorId)).Select(item => new ConditionFactorModel
                {
                    FactorValue = item.FactorValue,
                    FactorId = item.FactorId,
                    FactorUom = item.FactorUom
                }).Distinct().ToList();
        }

        /// <summary>
        /// It overrides the measurement condition from sandbox factors.
        /// </summary>
        /// <param name="measurementConditions">MeasurementCondition</param>
        /// <param name="sandboxFactorViews">Collection of ConditionFactorView</param>
        public static void UpdateMeasurementConditionFromSandbox(this MeasurementCondition measurementConditions, List<ConditionFactorView> sandboxFactorViews)
        {
            // A null or empty factor list or view list leaves the condition untouched.
            if (measurementConditions == null || sandboxFactorViews == null || measurementConditions.MeasurementConditionFactors.Empty() || sandboxFactorViews.Empty())
            {
                return;
            }

            // A condition that already has a modification stamp, from an earlier sandbox pass or
            // an override, is skipped, so sandbox values never overwrite it.
            if (measurementConditions.LastModifiedOnUtc.HasValue)
            {
                return;
            }

            // The stamp is set before matching. Even if no view matches, later calls then return
            // at the check above.
            measurementConditions.LastModifiedOnUtc = DateTime.UtcNow;
            foreach (MeasurementConditionFactor sanboxFactor in measurementConditions.MeasurementConditionFactors)
            {
                // If several views share a FactorId, only the first is used.
                ConditionFactorView viewFactor = sandboxFactorViews.FirstOrDefault(item => item.FactorId == sanboxFactor.FactorId);

                if (viewFactor != null)
                {
                    // Copies name, value, unit, valid unit and valid range, then stamps the factor
                    // on its own.
                    sanboxFactor.FactorName = viewFactor.FactorName;
                    sanboxFactor.FactorValue = viewFactor.FactorValue;
                    sanboxFactor.FactorUom = viewFactor.FactorUom;
                    sanboxFactor.ValidUom = viewFactor.ValidUom;
                    sanboxFactor.ValidRangeMin = viewFactor.ValidRangeMin;
                    sanboxFactor.ValidRangeMax = viewFactor.ValidRangeMax;
                    sanboxFactor.LastModifiedOnUtc = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// It overrides the measurement condition factors.
        /// </summary>
        /// <param name="measurementCondition">MeasurementCondition</param>
        /// <param name="views">Collection of ConditionFactorToOverrideView</param>
        public static void OverrideMeasurementConditionFactors(this MeasurementCondition measurementCondition, List<ConditionFactorToOverrideView> views)
        {
            // There is no stamp check here, unlike the sandbox update, so overrides can be applied
            // again and again.
            if (measurementCondition.MeasurementConditionFactors.Empty() || views.Empty())
            {
                return;
            }

            // The condition is stamped even when no view matches any factor.
            measurementCondition.LastModifiedOnUtc = DateTime.UtcNow;
            foreach (MeasurementConditionFactor mConditionFactor in measurementCondition.MeasurementConditionFactors)
            {
                ConditionFactorToOverrideView viewFactor = views.FirstOrDefault(item => item.FactorId == mConditionFactor.FactorId);
                if (viewFactor != null)
                {
                    // Only value, unit and valid range are replaced; the factor's name and valid
                    // unit are kept.
                    mConditionFactor.FactorValue = viewFactor.FactorValue;
                    mConditionFactor.FactorUom = viewFactor.FactorUom;
                    mConditionFactor.ValidRangeMin = viewFactor.ValidRangeMin;
                    mConditionFactor.ValidRangeMax = viewFactor.ValidRangeMax;
                    mConditionFactor.LastModifiedOnUtc = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// It recalculates the measurement condition factors.
        /// </summary>
        /// <param name="measurementCondition">MeasurementCondition</param>
        public static void RecalculateMeasurementConditionFactors(this MeasurementCondition measurementCondition)
        {
            if (measurementCondition.MeasurementConditionFactors.Empty())
            {
                return;
            }

            // Inputs are copied once before the loop. A calculated factor that is also an input
            // therefore feeds the other calculations its old value, not its recomputed one.
            List<ConditionFactorModel> factorModels = measurementCondition.GetFactorModelsAreUsedToCalculateFactors();
            foreach (MeasurementConditionFactor factor in measurementCondition.GetCalculatedConditionFactors())
            {
                // Each calculated factor's value is replaced by whatever the utility returns for
                // its FactorId and the input snapshot.
                factor.FactorValue = ConditionFactorUtil.RecalulateConditionFactors(factor.FactorId, factorModels);
            }
        }

        #endregion Extensions
    }
}
