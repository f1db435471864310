namespace Sydabex.Core.Lib.Measurements.Sandbox
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Fills the factors of a condition from the sandbox condition or from the environment
    /// (room) the work is done in.
    /// </summary>
    public static class SandboxUtil
    {
        /// <summary>
        /// Each factor takes the value, unit and valid range of the sandbox factor of the same
        /// kind; factors the sandbox does not hold are left as they are.
        /// </summary>
        public static void ApplySandboxConditionFactors(List<ConditionFactorView> conditionFactorViews, List<ConditionFactorView> sandboxFactorViews)
        {
            if (conditionFactorViews == null || sandboxFactorViews == null) return;

            foreach (var factor in conditionFactorViews)
            {
                var sandboxFactor = sandboxFactorViews.FirstOrDefault(item => item.FactorId == factor.FactorId);
                if (sandboxFactor == null) continue;

                factor.FactorName = sandboxFactor.FactorName;
                factor.FactorValue = sandboxFactor.FactorValue;
                factor.FactorUom = sandboxFactor.FactorUom;
                factor.ValidUom = sandboxFactor.ValidUom;
                factor.ValidRangeMin = sandboxFactor.ValidRangeMin;
                factor.ValidRangeMax = sandboxFactor.ValidRangeMax;
            }
        }

        /// <summary>
        /// Each factor the environment monitors takes its current value, unit and valid range:
        /// those of the given station where it has the factor, else those of the room. Factors
        /// the environment has no value for are left as they are.
        /// </summary>
        public static void UpdateConditionFactors(List<ConditionFactorView> conditionFactorViews, List<EnvironmentFactorView> environmentFactorViews, int? stationId)
        {
            if (conditionFactorViews == null || environmentFactorViews == null) return;

            foreach (var factor in conditionFactorViews)
            {
                var environmentFactor = environmentFactorViews
                    .Where(item => item.FactorId == factor.FactorId && item.FactorValue.HasValue)
                    .Where(item => item.StationId == null || (stationId.HasValue && item.StationId == stationId))
                    .OrderBy(item => item.StationId == null)
                    .FirstOrDefault();
                if (environmentFactor == null) continue;

                factor.FactorValue = environmentFactor.FactorValue;
                factor.FactorUom = environmentFactor.FactorUom;
                factor.ValidUom = environmentFactor.ValidUom;
                factor.ValidRangeMin = environmentFactor.ValidRangeMin;
                factor.ValidRangeMax = environmentFactor.ValidRangeMax;
            }
        }
    }
}
