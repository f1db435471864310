/*
 * Reports the acceptance criteria of a measurement set, both overall and criterion by criterion.
 * The overall check passes all of the model's flags and limits to MeasurementUtil. Each
 * per-criterion check reads one member: the InSpec flag for mean, SD, range and delta, and
 * HasValue for the nullable min, max, CV, error, TAR, TUR and adjustment limits.
 */
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Utils;

namespace Sydabex.Core.Lib.Extensions
{
    /// <summary>
    /// Which acceptance criteria a measurement set has configured: a flag that is on or an
    /// acceptable limit that is set.
    /// </summary>
    public static class MeasurementSetModelExtension
    {
        public static bool IsAcceptanceCriteriaConfigured(this MeasurementSetModel model)
        {
            // The arguments are positional, so their order must match MeasurementUtil's parameter
            // list; two limits of the same type passed in swapped places would still compile.
            return MeasurementUtil.IsAcceptanceCriteriaConfigured(model.AllowManualPassFail, model.MeanInSpec, model.CvInSpec, model.SdInSpec,
                model.RangeInSpec, model.DeltaInSpec, model.IsAmbiguousPassFailEnabled, model.AcceptableCv, model.AcceptableMin,
                model.AcceptableMax, model.AcceptableTar, model.AcceptableTur, model.AcceptableError, model.SignificantOot,
                model.GuardBandLogic, model.AdjustmentThreshold, model.RepeatMeasurementAndCalculateHysteresis);
        }

        public static bool IsAcceptanceCriteriaOfAcceptableMean(this MeasurementSetModel model) => model.MeanInSpec;

        /// <summary>
        /// A limit counts as configured whenever it has a value, even zero, so an AcceptableMin of
        /// 0 returns true.
        /// </summary>
        public static bool IsAcceptanceCriteriaOfAcceptableMin(this MeasurementSetModel model) => model.AcceptableMin.HasValue;

        public static bool IsAcceptanceCriteriaOfAcceptableMax(this MeasurementSetModel model) => model.AcceptableMax.HasValue;

        public static bool IsAcceptanceCriteriaOfAcceptableCv(this MeasurementSetModel model) => model.AcceptableCv.HasValue;

        public static bool IsAcceptanceCriteriaOfAcceptableError(this MeasurementSetModel model) => model.AcceptableError.HasValue;

        public static bool IsAcceptanceCriteriaOfAcceptableTar(this MeasurementSetModel model) => model.AcceptableTar.HasValue;

        public static bool IsAcceptanceCriteriaOfAcceptableTur(this MeasurementSetModel model) => model.AcceptableTur.HasValue;

        /// <summary>
        /// SD and range are judged by their boolean InSpec flags, not by a numeric limit.
        /// </summary>
        public static bool IsAcceptanceCriteriaOfAcceptableSd(this MeasurementSetModel model) => model.SdInSpec;

        public static bool IsAcceptanceCriteriaOfAcceptableRange(this MeasurementSetModel model) => model.RangeInSpec;

        public static bool IsAcceptanceCriteriaOfAcceptableDelta(this MeasurementSetModel model) => model.DeltaInSpec;

        public static bool IsAcceptanceCriteriaOfAcceptableAdjustment(this MeasurementSetModel model) => model.AdjustmentThreshold.HasValue;
    }
}
